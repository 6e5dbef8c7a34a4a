/*
 * Holds the state of one parse that all handlers share: the header filled by the header handler,
 * the logger, a property bag, and the transaction controller that the data handler creates when a
 * data element starts. Disposing the context disposes that controller.
 */
using System;
using System.Collections;
using Core.Tools;

namespace Core.Import
{
	public sealed class ImportContext: IDisposable
	{
		#region Fields

		private readonly Header header;
		private ImportTransactionController transactionController;
		private readonly ILogger logger;
		private readonly ImportParser parser;
		private readonly Hashtable properties;

		#endregion

		#region Properties

		public Header ImportHeader
		{
			get
			{
				return header;
			}
		}

		public ILogger Logger
		{
			get
			{
				return logger;
			}
		}

		public Hashtable Properties
		{
			get
			{
				return properties;
			}
		}

		/// <summary>
		/// Reads and writes the owning parser's flags directly, so a change made during a parse
		/// affects every element read after it.
		/// </summary>
		public bool IgnoreElementCase
		{
			get
			{
				return 0 != (parser.ImportParserParameters & ImportParserParameters.IgnoreElementCase);
			}
			set
			{
				if (value)
					parser.ImportParserParameters |= ImportParserParameters.IgnoreElementCase;
				else
                    parser.ImportParserParameters &= ~ImportParserParameters.IgnoreElementCase;
			}
		}

		#endregion

		public void Dispose()
		{
			if (transactionController != null)
				transactionController.Dispose();
			// Cleared so that a second Dispose does nothing.
			transactionController = null;
		}

		internal ImportContext(ILogger logger, ImportParser parser, Hashtable properties)
		{
		    header = new Header();
		    this.logger = logger;
			this.parser = parser;
            // A null property table is replaced by an empty one, so Properties never returns null.
            if (properties != null)
                this.properties = properties;
            else
                this.properties = new Hashtable();
		}
        internal ImportTransactionController TransactionController
        {
            get
            {
                return transactionController;
            }
            set
            {
                transactionController = value;
            }
        }
	}
}
