using System;

namespace Core.Import
{
	/// <summary>
	/// The transaction of one transfer's data. A transfer whose source and sequence were imported
	/// before is not importable: its entities are skipped and nothing is written. Otherwise the
	/// entities are committed as the commit frequency asks, and the transfer is recorded as
	/// imported in the last commit. Disposing before the end rolls back what is not committed.
	/// </summary>
	public sealed class ImportTransactionController : IDisposable
	{
		#region Fields

		private readonly Header header;
		private readonly IImportDAO dao;
		private readonly ICommitFrequencyController commitFrequencyController;
		private readonly bool isImportable;
		private bool transactionOpen;

		#endregion

		public ImportTransactionController(Header header)
		{
			this.header = header;
			dao = ImportDAOFactory.Instance.GetImportDAO();
			// A transfer without a sequence cannot be recognised again, so it is always imported.
			isImportable = header.Sequence == null || !dao.WasImported(GetSource(), header.Sequence);
			if (isImportable)
			{
				commitFrequencyController = dao.CreateCommitFrequencyController();
				dao.BeginTransaction();
				transactionOpen = true;
			}
		}

		public bool IsImportable
		{
			get
			{
				return isImportable;
			}
		}

		public void NotifyEntityProcessed()
		{
			if (transactionOpen && commitFrequencyController.CommitNeeded())
			{
				dao.CommitTransaction();
				dao.BeginTransaction();
			}
		}

		public void OnEndImport()
		{
			if (!transactionOpen)
				return;
			if (header.Sequence != null)
				dao.SaveImported(GetSource(), header.Sequence, header.Date);
			dao.CommitTransaction();
			transactionOpen = false;
		}

		public void Dispose()
		{
			if (transactionOpen)
				dao.RollbackTransaction();
			transactionOpen = false;
		}

		private string GetSource()
		{
			return header.Source != null ? header.Source.Guid ?? header.Source.Id : null;
		}
	}
}
