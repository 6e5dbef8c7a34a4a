using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Core.Configuration;
using Core.Types;
using log4net;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Klasa wspomagająca wykrywanie nieprawidłowego startu systemu oraz przejście w tryb awaryjny (fallback).
	/// </summary>
	public class SafeModeHelper
	{
		/// <summary>
		/// Obecny start systemu jest nieudany?
		/// </summary>
		private volatile bool currentStartupFailed = false;

		/// <summary>
		/// Obecna faza wykrywania przyczyn awarii jest zakończona?
		/// </summary>
		private volatile bool waitingForSafeModeReasonsFinished = false;

		/// <summary>
		/// Tryb awaryjny aplikacji jest włączony?
		/// </summary>
		private volatile bool isFallbackModeActive = false;

		/// <summary>
		/// Ilość kolejnych nieudanych uruchomień systemu.
		/// </summary>
		private int startupFailures;

		/// <summary>
		/// Bezpieczny tryb uruchamiania systemu jest włączony? Obraz aplikacji nie jest ładowany.
		/// </summary>
		private bool safeModeIsActive;

		/// <summary>
		/// Syncroot
		/// </summary>
		private readonly object syncRoot = new object();

		/// <summary>
		/// Lista przyczyn awarii obecnego uruchomienia programu.
		/// </summary>
		private readonly List<string> activeSafeModeReasons = new List<string>();

		/// <summary>
		/// Próg prób nieudanego uruchomienia systemu, po przekroczoeniu którego aktywowany zostanie bezpieczny tryb uruchomienia.
		/// </summary>
		private readonly int startupFailuresThreshold = Config.Root["Parameters"].HasNode("SafeMode") ? ((ValueNode)Config.Root["Parameters"]["SafeMode"]["StartupFailuresThreshold"]).GetInt() : 30;

		/// <summary>
		/// Czy funkcjonalność wchodzenia do fallbacka jest włączona (true)? Czy system jest w produkcji (false)?
		/// </summary>
		private readonly bool enteringSafeModeEnabled = Config.Root["Parameters"].HasNode("SafeMode") ? ((ValueNode)Config.Root["Parameters"]["SafeMode"]["EnteringSafeModeEnabled"]).GetBool() : false;

		/// <summary>
		/// Ścieżka do pliku zawierającego informacje o starcie systemu i ewentualnych błędach.
		/// </summary>
		private readonly string filePath = "./databases/SafeMode.xml";

		/// <summary>
		/// Logger
		/// </summary>
		private log4net.ILog log = LogManager.GetLogger(typeof(SafeModeHelper));

		/// <summary>
		/// Tworzy instancję helpera i inicjalizuje wartości pól na podstawie pliku <see cref="filePath"/>, o ile on istnieje.
		/// </summary>
		private SafeModeHelper()
		{
			Initialize();
		}

		/// <summary>
		/// Czy obecnie jesteśmy w trybie awaryjnym aktwności całej aplikacji - np. Efficio? W takim trybie wszystkie
		/// komponenty nie pochodzące od producenta/integratora są wyłączone.
		/// </summary>
		public bool IsFallbackModeActive
		{
			get
			{
				lock (syncRoot)
				{
					return isFallbackModeActive;
				}
			}
			set
			{
                log.Info("Activating fallback mode");
				lock (syncRoot)
				{
					isFallbackModeActive = value;
				}
			}
		}

		/// <summary>
		/// Instancja pojedyncza tej klasy.
		/// </summary>
		public static SafeModeHelper Instance
		{
			get
			{
				return Singleton<SafeModeHelper>.Instance;
			}
		}

		/// <summary>
		/// Czy obecnie start systemu jest bezpieczny? Obraz aplikacji nie jest ładowany.
		/// </summary>
		public bool SafeModeIsActive
		{
			get
			{
				return safeModeIsActive;
			}
		}

		/// <summary>
		/// Obecne uruchomienie programu jest nieudane?
		/// </summary>
		public bool CurrentStartupFailed
		{
			get
			{
				return currentStartupFailed;
			}
		}

		/// <summary>
		/// Informuje, że wszystkie dane nt. awarii systemu zostały juz przekazane,
		/// dalsze jego zapisywanie nie powinno mieć miejsca.
		/// </summary>
		public void FinishWaitingForSafeModeReasons()
		{
			if (enteringSafeModeEnabled)
			{
				System.Threading.Thread.Sleep(50);
			}

			waitingForSafeModeReasonsFinished = true;
		}

		/// <summary>
		/// Obecna faza wykrywania przyczyn awarii jest zakończona?
		/// </summary>
		public bool WaitingForSafeModeReasonsFinished
		{
			get
			{
				return waitingForSafeModeReasonsFinished;
			}
		}

		/// <summary>
		/// Funkcjonalność wchodzenia do fallbacka jest włączona (true)? Czy system jest w produkcji (false)?
		/// </summary>
		public bool EnteringSafeModeEnabled { get { return enteringSafeModeEnabled; } }

		/// <summary>
		/// Lista przyczyn awarii obecnego uruchomienia programu.
		/// </summary>
		public List<string> ActiveSafeModeReasons { get { return activeSafeModeReasons; } }

		/// <summary>
		/// Lista przyczyn awarii obecnego uruchomienia programu z zaznaczonymi przejściami do nowej linii.
		/// </summary>
		public string ActiveSafeModeReasonsAsString
		{
			get
			{
				string result = string.Empty;
				string newLine = string.Empty;

				foreach (string reason in activeSafeModeReasons)
				{
					result += newLine + reason;
					newLine = Environment.NewLine;
				}

				return result;
			}
		}

		/// <summary>
		/// Zgłasza informację o awarii. Jeżeli jeszcze nie wykryto aktywacji trybu awaryjnego, przekazanie informacji zostanie zaraportowane.
		/// </summary>
		/// <param name="reason">Przyczyna awarii</param>
		public void ReportSafeModeReason(string reason)
		{
			if (safeModeIsActive || !enteringSafeModeEnabled || waitingForSafeModeReasonsFinished)
			{
				return;
			}

			lock (syncRoot)
			{
				if (!currentStartupFailed)
				{
					currentStartupFailed = true;
					startupFailures++;
				}

				try
				{
					XmlDocument doc = new XmlDocument();

					if (File.Exists(filePath))
					{
						doc.Load(filePath);
					}

					if (doc.DocumentElement == null)
					{
						doc.AppendChild(doc.CreateElement("SafeMode"));

						XmlAttribute attributeStartupFailures = doc.CreateAttribute("startupFailures");
						attributeStartupFailures.Value = startupFailures.ToString(CultureInfo.InvariantCulture);

						if (doc.DocumentElement == null)
						{
							throw new Exception( string.Format("Can't load DocumentElement of XmlDocument from file {0}.", filePath));
						}

						doc.DocumentElement.Attributes.Append(attributeStartupFailures);
					}

					XmlElement xmlReason = doc.CreateElement("Reason");
					xmlReason.AppendChild(doc.CreateTextNode(reason));

					if (doc.DocumentElement == null)
					{
						throw new Exception(string.Format("Can't load DocumentElement of XmlDocument from file {0}.", filePath));
					}

					doc.DocumentElement.AppendChild(xmlReason);
					doc.Save(filePath);
				}
				catch (Exception e)
				{
					log.Error("SafeModeHelper.ReportSafeModeReason(): " + e.Message);
				}
			}
		}

		/// <summary>
		/// Inicjalizuje pola na podstawie ewentualnego plików opisujących awarie systemu.
		/// </summary>
		private void Initialize()
		{
			try
			{
				if (File.Exists(filePath))
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(filePath);

						if (doc.DocumentElement == null)
						{
							throw new Exception( string.Format("Can't load xml from file {0}", filePath));
						}

						startupFailures = Int32.Parse(doc.DocumentElement.Attributes["startupFailures"].Value);

						if (enteringSafeModeEnabled && startupFailures >= startupFailuresThreshold)
						{
							safeModeIsActive = true;
                            log.Warn("SafeModeHelper.Initialize(): Safe mode is active.");
						}

						foreach (XmlNode node in doc.DocumentElement.ChildNodes)
						{
							activeSafeModeReasons.Add(node.ChildNodes[0].Value);
						}
					}
					finally
					{
						File.Delete(filePath);
					}
				}
			}
			catch (Exception e)
			{
				log.Error("SafeModeHelper.Initialize(): " + e.Message);
			}
		}
	}
}
