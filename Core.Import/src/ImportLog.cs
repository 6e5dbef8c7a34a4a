using Core.Tools;

namespace Core.Import
{
	/// <summary>
	/// Import log is a composite of the application log and a memory formatted logger,
	/// which keeps the logged messages and their count for retrieval after the import.
	/// </summary>
	public class ImportLog : LoggersComposite
	{
		private MemoryFormattedLogger memoryFormattedLogger = new MemoryFormattedLogger();

		public ImportLog(MessageKinds messageKind)
		{
			// Messages go both to the application log and to memory for reporting after the
			// import.
			AddLogger(Log.Instance);
			AddLogger(new SimpleFormattedLogger(memoryFormattedLogger, messageKind));
		}

		public string LoggedMessages
		{
			get
			{
				return memoryFormattedLogger.LoggedMessages;
			}
		}

		public int MessageCount
		{
			get
			{
				return memoryFormattedLogger.MessageCount;
			}
		}
	}
}
