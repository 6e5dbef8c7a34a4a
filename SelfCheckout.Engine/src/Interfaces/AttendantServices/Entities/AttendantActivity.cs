/*
 * Mutable record of one attendant action, holding a kind from the Type enum and optional message
 * text. By default it is Other with a null message.
 */
namespace SelfCheckout.Engine.Interfaces.AttendantServices.Entities
{
    public class AttendantActivity
    {
        public enum Type
        {
            Other,
            Login,
            Logout,
            Verification,
            Message,
            Command,
            Notification
        };

        public AttendantActivity(Type type = Type.Other, string message = null)
        {
            Activity = type;
            Message = message;
        }

        public Type Activity { get; set; }
        public string Message { get; set; }
    }
}
