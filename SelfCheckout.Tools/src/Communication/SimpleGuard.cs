/*
 * Counts failures reported through Fail and makes Check throw CheckException depending on a
 * three-state mode and that count. Success returns the guard to Opened with a zero count, and each
 * throwing transition in Check also resets the count.
 */
namespace SelfCheckout.Tools.Communication
{
    using System;

    public class SimpleGuard
    {
        private const int AcceptableNumberOfFails = 5;

        private int fails;
        /// <summary>
        /// Starts as Opened, because Opened is the enum's first and default value.
        /// </summary>
        private State currentState;

        private enum State
        {
            Opened,
            HalfOpened,
            Closed
        }

        public void Check()
        {
            switch (this.currentState)
            {
                case State.Opened:
                    // Throws once five failures are counted, switching to Closed.
                    if (this.fails > AcceptableNumberOfFails - 1)
                    {
                        this.fails = 0;
                        this.currentState = State.Closed;
                        throw new CheckException();
                    }

                    break;
                case State.HalfOpened:
                    // Here a single failure is enough to throw and go back to Closed.
                    if (this.fails > 0)
                    {
                        this.fails = 0;
                        this.currentState = State.Closed;
                        throw new CheckException();
                    }

                    break;
                case State.Closed:
                    // Closed throws on every Check until five more failures are recorded, then
                    // moves to HalfOpened without throwing.
                    if (this.fails > AcceptableNumberOfFails - 1)
                    {
                        this.fails = 0;
                        this.currentState = State.HalfOpened;
                    }
                    else
                    {
                        throw new CheckException();
                    }

                    break;
            }
        }

        public void Success()
        {
            this.currentState = State.Opened;
            this.fails = 0;
        }

        public void Fail()
        {
            ++this.fails;
        }

        public class CheckException : Exception
        {
            public CheckException()
            {
            }
        }
    }
}
