/*
 * A startup status line with an error flag; ToString returns only the Message text, which is null
 * if Message was never set.
 */
namespace SelfCheckout.Base.Interfaces
{
    public class ApplicationStartupMessage
    {
        public bool IsError { get; set; }

        public string Message { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
