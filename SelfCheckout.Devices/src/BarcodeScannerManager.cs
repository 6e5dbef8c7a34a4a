using System;
using System.Collections.Generic;
using System.Linq;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.Devices.Interfaces;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Klasa służy do grupowego zarządzania włączaniem i wyłączaniem wszystkich skanerów.
	/// </summary>
	public class BarcodeScannerManager : Singleton<BarcodeScannerManager>
	{
		#region fields
		private readonly object syncRoot = new object();
		private bool scannerTemporaryDisabled = false;
		private int remainigBlockTimeInMs = 0;
		private enum ScannerState
		{
			Disabled,
			Enabled
		}
		private ScannerState expectedScannerState = ScannerState.Disabled;
		private ScannerState actualScannerState = ScannerState.Disabled;

		private readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(BarcodeScannerManager));

		// -- Wsparcie dla rozszerzonego zarządzania stanem skanerów --
		//Skanery obsługujące włączanie i wyłączanie. Wszystkie te skanery MUSZĄ obsługiwać ICU.
		private List<IBarCodeScanner> scannersSupporingEnablingAndDisabling;
		//Skanery NIE obsługujące włączanie i wyłączania. Generuje to błędy w pracy maszyny (ICU-4288)
		private List<IBarCodeScanner> scannersNotSupporingEnablingAndDisabling;

		/// <summary>
		/// Czy wszystkie skanery obsługują definiowanie ich dostępności podczas gdy nie ma produktów na polu odkładania?
		/// Metoda pomocnicza, która zezwala na tryb przypisania produktów do woreczków bez ponownego dodawania produktów, jeżeli mamy gwarancję ich obsługi. 
		/// Widzne jako rozszerzona wersja metody IsScannerEnabled przy założeniu, że skanery są aktywne gdy nie trzymamy produktu.
		/// ICU-4222
		/// </summary>
		public bool AllSupportsEnablingAndDisabling
		{
			get
			{
				return (scannersNotSupporingEnablingAndDisabling.Count == 0 && scannersSupporingEnablingAndDisabling.Count > 0);
			}
		}

		/// <summary>
		/// Czy conajmniej jedne skanery obsługują definiowanie ich dostępności podczas gdy nie ma produktów na polu odkładania?
		/// Metoda pomocnicza, która zezwala na tryb przypisania produktów do woreczków bez ponownego dodawania produktów, jeżeli mamy gwarancję ich obsługi. 
		/// ICU-4222
		/// </summary>
		public bool AtLeastOneSupportsEnablingAndDisabling
		{
			get
			{
				return (scannersSupporingEnablingAndDisabling.Count > 0);
			}
		}

		public int NumberOfScannersSupportingEnablingAndDisabling
		{
			get
			{
				return scannersSupporingEnablingAndDisabling.Count;
			}
		}

		public int NumberOfScannersNotSupportingEnablingAndDisabling
		{
			get
			{
				return scannersNotSupporingEnablingAndDisabling.Count;

			}
		}
		#endregion fields

		#region methods
		/// <summary>
		/// Włącza skanery
		/// </summary>
		public void EnableScanners()
		{
			logger.Info("Enabling scanners");
			lock (syncRoot)
			{
				expectedScannerState = ScannerState.Enabled;
				RefreshScannerState(true);
			}
		}

		/// <summary>
		/// Wyłącza skanery
		/// </summary>
		public void DisableScanners()
		{
			logger.Info("Disabling scanners");
			lock (syncRoot)
			{
				expectedScannerState = ScannerState.Disabled;
                RefreshScannerState(true);
			}
		}

		/// <summary>
		/// Blokuje skaner na podany czas
		/// </summary>
		/// <param name="blockTimeInMs">Czas blokowania w ms.</param>
		public void TemporaryDisable(int blockTimeInMs)
		{
			lock (syncRoot)
			{
				remainigBlockTimeInMs = Math.Max(remainigBlockTimeInMs, blockTimeInMs);
				scannerTemporaryDisabled = true;
			}
		}

		public void AddScanner(IBarCodeScanner scanner)
		{
			if (scanner.SupportsEnablingAndDisabling)
			{
				scannersSupporingEnablingAndDisabling.Add(scanner);
			}
			else
			{
				scannersNotSupporingEnablingAndDisabling.Add(scanner);
			}
		}

		/// <summary>
		/// Metoda sprawdza czy skanery są obecnie włączone (nie dotyczy tymczasowego blokowania).
		/// </summary>
		/// <returns>True - skanery są włączone, false - skanery są wyłączone.</returns>
		public bool IsScannerEnabled()
		{
			lock (syncRoot)
			{

                return actualScannerState == ScannerState.Enabled;
			}
		}
		/// <summary>
		/// Metoda pracująca w osobnym wątku i kontrolująca stan skanera
		/// </summary>
		private void ScannerStateWorker()
		{
			while (ThreadManager.Instance.IsRunning)
			{
				System.Threading.Thread.Sleep(100);
				RefreshScannerState(false);
			}
		}

		/// <summary>
		/// Metoda odświeżająca zależnie od potrzeby stan skanera
		/// </summary>
		/// <param name="forceRefresh">Określa czy aktualizacja stanu ma się odbyć niezależnie od tego czy skaner zmienił stan czy nie.</param>
		private void RefreshScannerState(Boolean forceRefresh)
		{
			lock (syncRoot)
			{
				ScannerState newScannerState;
				if (scannerTemporaryDisabled)
				{
					newScannerState = ScannerState.Disabled;
				}
				else
				{
					newScannerState = expectedScannerState;
				}
				if ((newScannerState != actualScannerState) || forceRefresh)
				{
					logger.Info("Changing scanners State to : " + newScannerState);
					actualScannerState = newScannerState;
					if (actualScannerState == ScannerState.Enabled)
					{
						foreach (IBarCodeScanner scanner in scannersSupporingEnablingAndDisabling)
						{
							scanner.Enable();
						}
					}
					else
					{
						foreach (IBarCodeScanner scanner in scannersSupporingEnablingAndDisabling)
						{
							scanner.Disable();
						}
					}
				}
			}
		}

		/// <summary>
		/// Metoda pracująca w osobnym wątku i aktualizująca czasowe blokowanie 
		/// </summary>
		private void TemporaryBlockWorker()
		{
			while (ThreadManager.Instance.IsRunning)
			{
				System.Threading.Thread.Sleep(100);
				lock (syncRoot)
				{
					remainigBlockTimeInMs -= 100;
					if (remainigBlockTimeInMs < 0)
					{
						remainigBlockTimeInMs = 0;
						scannerTemporaryDisabled = false;
					}
				}
			}
		}
		#endregion methods
		#region constructors
		private BarcodeScannerManager()
			: base()
		{
			scannersNotSupporingEnablingAndDisabling = new List<IBarCodeScanner>();
			scannersSupporingEnablingAndDisabling = new List<IBarCodeScanner>();
			ThreadManager.Instance.CreateAndStartThread(ScannerStateWorker);
			ThreadManager.Instance.CreateAndStartThread(TemporaryBlockWorker);
		}
		#endregion constructor
	}
}
