/*
 * Resource keys of the texts shown while awaiting the attendant and when saying goodbye.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class DefaultResourceProvider : IResourceProvider
    {
        public string GetAwaitingForAttendantResource()
        {
            return "label.awaitingForAttendant";
        }

        public string GetFarewellResource()
        {
            return "label.farewell";
        }
    }
}
