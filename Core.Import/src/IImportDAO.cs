using System;

namespace Core.Import
{
	/// <summary>
	/// Storage side of an import: its database transaction and the record of imported transfers.
	/// </summary>
	public interface IImportDAO
	{
		bool WasImported(string source, string sequence);
		void SaveImported(string source, string sequence, DateTime date);
		ICommitFrequencyController CreateCommitFrequencyController();
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
	}
}
