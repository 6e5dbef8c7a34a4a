using Autofac;
using SelfCheckout.Engine.ViewModels.CustomerCommands;

namespace SelfCheckout.Engine.Commands
{
    /// <summary>
    /// Customer commands offered by the receipt screen's buttons (the layout picks them by Id).
    /// </summary>
    public class CommandsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ManualCodeEntryCustomerCommand>().AsSelf().As<CustomerCommand>().SingleInstance();
            builder.Register(c => c.Resolve<VoidTransactionCustomerCommand>()).As<CustomerCommand>().SingleInstance();
        }
    }
}
