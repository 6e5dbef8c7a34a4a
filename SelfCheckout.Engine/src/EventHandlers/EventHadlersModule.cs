/*
 * Registers the engine's event handlers with Autofac, each as a single shared instance exposed as
 * IEventHandler, so that they can be resolved together as a collection.
 */
using Autofac;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Base.Interfaces;
using log4net;

namespace SelfCheckout.Engine.EventHandlers
{
    public class EventHadlersModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // AsSelf also lets the barcode handler be resolved by its own type, which gives access
            // to RegisterCustomBarcodeHandler on the same singleton that handles the events.
            builder.RegisterType<BarcodeEnteredEventHandler>().As<IEventHandler>().AsSelf().SingleInstance()
                .OnActivated(args => args.Instance.RegisterCustomBarcodeHandler(new Utils.AttendantBarcodeHandler(args.Context.Resolve<INavigationService>()).HandleBarcode, 0));
            builder.RegisterType<BeforeShowMessageEventHandler>().As<IEventHandler>().SingleInstance();
            builder.RegisterType<DocumentScannedEventHandler>().As<IEventHandler>().SingleInstance();
            builder.RegisterType<TransformReceiptEventHandler>().As<IEventHandler>().SingleInstance();
            builder.RegisterType<TransformReceiptNipEventHandler>().As<IEventHandler>().SingleInstance();
            builder.RegisterType<ShowCustomerMessageRequestedEventHandler>().As<IEventHandler>().SingleInstance();
        }
    }
}
