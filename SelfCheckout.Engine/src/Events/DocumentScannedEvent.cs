/*
 * Blocking event raised when a document is scanned, carrying the document PLU.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
	public class DocumentScannedEvent : BlockingEvent
	{
		public DocumentScannedEvent(string documentPlu)
		{
			DocumentPlu = documentPlu;
		}

		public string DocumentPlu { get; private set; }

		public override string EventName
		{
			get
			{
				return "DocumentScannedEvent";
			}
		}

        public override string AdditionalLogInfo
        {
            get
            {
                return "DocumentPlu: " + DocumentPlu;
            }
        }
    }
}
