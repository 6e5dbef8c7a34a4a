/*
 * Runs a timer for a screen over a TimeSpan, raising RunDown and exposing a settable Completed
 * flag.
 */
using System;
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public interface ICloseTimer
    {
        void Run(IScreen screen, TimeSpan span);

        event EventHandler RunDown;

        bool Completed { get; set; }
    }
}
