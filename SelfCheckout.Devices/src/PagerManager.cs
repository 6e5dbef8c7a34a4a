using System.Collections.Generic;
using Core.Configuration;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Pagers;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Zarządza zarejestrowanymi pagerami.
	/// </summary>
	public class PagerManager : Singleton<PagerManager>
	{
		/// <summary>
		/// Rejestruje nowy pager w systemie.
		/// </summary>
		/// <param name="pager">Pager do zarejestrowania.</param>
		public void RegisterPager([NotNull] IPager pager)
		{
			pagers.Add(pager);
		}

		/// <summary>
		/// Wyrejestrowuje pager z systemu.
		/// </summary>
		/// <param name="pager">Pager do wyrejestrowania.</param>
		public void UnRegisterPager([NotNull] IPager pager)
		{
			pagers.Remove(pager);
		}

        /// <summary>
        /// Wysyła na wszystkie zarejestrowane trójkolorówki zapytanie o zaalarmowanie.
        /// </summary>
        /// <param name="alert">Alert zapalający trójkolorówkę.</param>
        public void Notify(Alert alert)
        {
            foreach (var pager in pagers)
	        {
	            pager.Notify(alert);
	        }
		}

		private readonly List<IPager> pagers = new List<IPager>();

        private PagerManager() { }
	}
}
