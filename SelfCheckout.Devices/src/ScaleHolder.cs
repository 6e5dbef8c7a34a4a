using System;
using CashRegister.Base.Interfaces;
using Core.Types;
using log4net;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Przechowuje zarejestrowaną wagę i udostępnia jej odczyty.
	/// </summary>
	public class ScaleHolder : Singleton<ScaleHolder>
	{
		private IScale scale;

		private readonly ILog logger = LogManager.GetLogger(typeof(ScaleHolder));

		/// <summary>
		/// Rejestruje wagę. Można zarejestrować tylko jedną wagę.
		/// </summary>
		/// <param name="inScale">Waga do zarejestrowania.</param>
		public void RegisterScale(IScale inScale)
		{
			if (scale == null)
			{
				logger.Info(string.Format("Registering scale: {0}", inScale.GetType()));
				scale = inScale;
				return;
			}

			string message = "Scale already registered!";
			logger.Error(message);
			throw new Exception(message);
		}

		public bool IsContinuousScaleReadSupported
		{
			get { return scale.IsContinuousScaleReadSupported; }
		}

		public IObservable<ScaleRead> Notify
		{
			get { return scale.Notify; }
		}

		/// <summary>
		/// Sprawdza stan zarejestrowanej wagi.
		/// </summary>
		public bool Weight()
		{
			if (scale == null)
			{
				logger.Error("Scale not registered!");
				throw new ScaleNotRegisteredException();
			}
			return scale.Weight();
		}

		/// <summary>
		/// Pobiera bieżącą wagę z zarejestrowanej wagi.
		/// </summary>
		public int GetWeight()
		{
			if (scale == null)
			{
				logger.Error("Scale is null");
				throw new ScaleNotRegisteredException();
			}
			return scale.GetWeight();
		}

		public ScaleErrorCode GetErrorCode()
		{
			return scale.GetErrorCode();
		}

		/// <summary>
		/// Czy waga została zarejestrowana?
		/// </summary>
		public bool HasScale()
		{
			return scale != null;
		}

		private ScaleHolder() { }
	}
}
