/*
 * Defines the data shape of the status response: a customer scale section with weights as nullable
 * longs and the status and error as strings.
 */
namespace SelfCheckout.Plugins.StatusReport.Entities
{
    internal class StatusReport
    {
        public CustomerScaleDto CustomerScale { get; set; }

        public class CustomerScaleDto
        {
            public long? NetWeight { get; set; }
            public long? TareWeight { get; set; }
            public string WeighingStatus { get; set; }
            public string Error { get; set; }
        }
    }
}
