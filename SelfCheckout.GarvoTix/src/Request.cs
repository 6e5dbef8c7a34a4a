namespace SelfCheckout.GarvoTix
{
    using System;

    /// <summary>
    /// Request holding a store action and a follow-up action.
    /// </summary>
    public class Request
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Request"/> class.
        /// </summary>
        /// <param name="doStore">The store action.</param>
        /// <param name="afterStoredOrAbandoned">The action run after storing or abandoning.</param>
        public Request(Action doStore, Action afterStoredOrAbandoned)
        {
            this.DoStore = doStore;
            this.AfterStoredOrAbandoned = afterStoredOrAbandoned;
        }

        /// <summary>
        /// Gets the store action.
        /// </summary>
        public Action DoStore { get; }

        /// <summary>
        /// Gets the action run after storing or abandoning.
        /// </summary>
        public Action AfterStoredOrAbandoned { get; }
    }
}
