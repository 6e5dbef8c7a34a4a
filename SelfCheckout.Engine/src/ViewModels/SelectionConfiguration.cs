/*
 * What a selection screen needs: the handler that takes barcodes scanned while it shows.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class SelectionConfiguration : DialogConfiguration
    {
        public IEventHandler BarcodeHandler { get; }

        public SelectionConfiguration(IEventHandler barcodeHandler, CancellationToken cancellationToken)
            : base(cancellationToken)
        {
            BarcodeHandler = barcodeHandler;
        }
    }
}
