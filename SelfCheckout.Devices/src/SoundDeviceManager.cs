using System;
using System.Collections.Generic;
using Core.Types;
using Core.Configuration;
using CashRegister.Base.Interfaces;
using CashRegister.Base.Interfaces.Sound;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Klasa umożliwiająca odtwarzanie sygnałów dźwiękowych dla wszystkich podpiętych klas.
	/// </summary>
	public class SoundDeviceManager : Singleton<SoundDeviceManager>
	{
		private SoundDeviceManager()
		{
			soundDevices = new List<ISoundDevice>();
		}
		private readonly List<ISoundDevice> soundDevices;

		/// <summary>
		/// Dodaje nowe urządzenie dźwiękowe do kolekcji.
		/// </summary>
		/// <param name="device">Urządzenie dźwiękowe do dodania.</param>
		public void RegisterSoundDevice(ISoundDevice device)
		{
			soundDevices.Add(device);
		}

		/// <summary>
		/// Odtwarza sygnał błędu.
		/// </summary>
		public void PlayError()
		{
			foreach(var soundDevice in soundDevices)
			{
				soundDevice.PlayError();
			}
		}

		/// <summary>
		/// Odtwarza sygnał ostrzegający o sytuacji awaryjnej.
		/// </summary>
		public void PlayWarning()
		{
			foreach (var soundDevice in soundDevices)
			{
				soundDevice.PlayWarning();
			}
		}

		/// <summary>
		/// Odtwarza sygnał informacyjny.
		/// </summary>
		public void PlayInfo()
		{
			foreach (var soundDevice in soundDevices)
			{
				soundDevice.PlayInfo();
			}
		}

		/// <summary>
		/// Odtwarza sygnał naciśnięcia klawisza na klawiaturze.
		/// </summary>
		public void PlayKeyboardSound()
		{
			foreach (var soundDevice in soundDevices)
			{
				soundDevice.PlayKeyboardSound();
			}
		}

		/// <summary>
		/// Odtwarza dźwięk wywołania obsługi.
		/// </summary>
		public void PlayCalling()
		{
			foreach (var soundDevice in soundDevices)
			{
				soundDevice.PlayCalling();
			}
		}

		/// <summary>
		/// Odtwarza sekwencje sygnałów na kolekcji urządzeń.
		/// </summary>
		/// <param name="sequence">Lista sygnałów do odtworzenia.</param>
		/// <param name="sequenceEndObserver">Obserwator zakończenia sekwencji.</param>
		public void PlaySequence(Note[] sequence, Action sequenceEndObserver)
		{
			foreach (var soundDevice in soundDevices)
			{
				soundDevice.PlaySequence(sequence, sequenceEndObserver);
			}
		}


        /// <summary>
        /// Zatrzymuje odtwarzanie na wszystkich urządzeniach.
        /// </summary>
        public void StopPlaying()
        {
            foreach (var soundDevice in soundDevices)
            {
                soundDevice.StopPlaying();
            }
        }  
	}
}
