/*
 * Holds one factory for the whole process. A subclass registers itself through RegisterDAOFactory,
 * and a later registration replaces an earlier one. Instance throws until a factory has been
 * registered.
 */
using System;

namespace Core.Import
{
	public abstract class ImportDAOFactory
	{
		private static ImportDAOFactory daoFactory;
		private static System.Object SyncRoot = new System.Object();
		
		public abstract IImportDAO GetImportDAO();

		public static ImportDAOFactory Instance
		{
			get
			{
				lock(SyncRoot)
				{
					if (daoFactory == null)
						throw new Exception("ImportDAOFactory not initialized!" );

					return daoFactory;
				}
			}
		}

		protected static void RegisterDAOFactory(ImportDAOFactory daof)
		{
			lock(SyncRoot)
			{
				daoFactory = daof;
			}
		}
	}

}
