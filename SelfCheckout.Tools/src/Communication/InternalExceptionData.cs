/*
 * Plain settable holder for an exception's message, type and stack trace, all kept as strings.
 */
namespace SelfCheckout.Tools.Communication
{
    public class InternalExceptionData
    {
        public string Message { get; set; }
        public string ExceptionType { get; set; }
        public string StackTrace { get; set; }
    }
}
