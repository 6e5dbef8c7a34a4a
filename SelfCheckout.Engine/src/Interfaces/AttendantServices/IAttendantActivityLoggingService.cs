/*
 * Records an AttendantActivity against the AttendantInformation of the attendant who performed it.
 */
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
    public interface IAttendantActivityLoggingService
    {
        void Log(AttendantInformation attendant, AttendantActivity activity);
    }
}
