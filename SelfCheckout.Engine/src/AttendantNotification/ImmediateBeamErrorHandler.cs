using System;
using log4net;
using SelfCheckout.Engine.AttendantNotification.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Logs a light error at once; the lights go on with the next state.
    /// </summary>
    public class ImmediateBeamErrorHandler : IBeamErrorHandler
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ImmediateBeamErrorHandler));

        public void Handle(Exception e)
        {
            logger.Error("Beam error", e);
        }
    }
}
