/*
 * Describes a customer command by a non-null id and a multilingual description.
 */
using Core.Resources;
using Core.Types;

namespace SelfCheckout.Engine.Services.CustomerServices.Commands
{
    public interface ICustomerCommandDescriptor
    {
        [NotNull]
        string Id { get; }

        [NotNull]
        IMultiLangString Description { get; }
    }
}
