using System.Threading;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Dialog Request for weighted articles which don't have a
    /// price per unit available
    /// </summary>
    public class WeightArticleConfiguration
        : DialogConfiguration
    {
        /// <summary>
        ///     Builder class for creation of <see cref="WeightArticleConfiguration" />.
        /// </summary>
        public class Builder
        {
            private readonly CancellationToken cancellationToken = CancellationToken.None;

            /// <summary>
            ///     Builds this instance.
            /// </summary>
            /// <returns></returns>
            [NotNull]
            public WeightArticleConfiguration Build()
            {
                return new WeightArticleConfiguration(this.cancellationToken);
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WeightArticleConfiguration" /> class.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private WeightArticleConfiguration(CancellationToken cancellationToken)
            : base(cancellationToken, (VerificationDetails)null)
        {
        }
    }
}
