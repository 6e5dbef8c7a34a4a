/*
 * Combines IStandardEvents, IEndToEndEvents and ISpecialEvents into one interface that adds no
 * members of its own.
 */
using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    [Implements(new string[] {
    "com.wn.retail.cm.posif.IStandardEvents", 
    "com.wn.retail.cm.posif.ISpecialEvents"})]
    public interface IWireEvents : 
        com.wn.retail.cm.posif.IStandardEvents,
        com.wn.retail.cm.posif.IEndToEndEvents,
        com.wn.retail.cm.posif.ISpecialEvents
    {
    }

}
