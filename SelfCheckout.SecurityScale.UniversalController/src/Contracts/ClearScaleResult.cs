using System.Linq;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request to clear the scale</summary>
    public class ClearScaleResult
    {

        #region Constants

        /// <summary>Possible status codes from a ClearScaleRequest</summary>
        public enum ClearScaleStatus
        {

            /// <summary>The scale failed to clear</summary>
            Fail = 0x0020,

            /// <summary>The scale cleared successfully</summary>
            Success = 0x0040
        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the status</summary>
        public ClearScaleStatus Status { get; set; }

        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="ClearScaleResult" /> class.</summary>
        public ClearScaleResult() { }
        
        #endregion Construction

    }
}
