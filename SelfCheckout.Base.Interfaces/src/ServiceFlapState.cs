namespace SelfCheckout.Base.Interfaces
{
    public enum ServiceFlapState
    {
        /// <summary>
        /// Closed.
        /// </summary>
        Closed,

        /// <summary>
        /// Opened.
        /// </summary>
        Opened
    }
}
