/*
 * Defines an exception that carries only a message and no other data.
 */
using System;

namespace SelfCheckout.Drivers.Interfaces
{
    public class BeamException : Exception
    {
        public BeamException(string message) : base(message)
        { }
    }
}
