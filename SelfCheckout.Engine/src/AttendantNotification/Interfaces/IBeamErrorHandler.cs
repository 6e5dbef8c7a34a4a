/*
 * Contract for reacting to an exception raised while driving the attendant signal lights.
 */
using System;

namespace SelfCheckout.Engine.AttendantNotification.Interfaces
{
    public interface IBeamErrorHandler
    {
        void Handle(Exception e);
    }
}
