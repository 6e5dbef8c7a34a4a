/*
 * Combines IStandardMethods, IEndToEndMethods and ISpecialMethods into one interface, so one
 * implementation serves all three method sets.
 */
using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    [Implements(new string[] {
    "com.wn.retail.cm.posif.IStandardMethods", 
    "com.wn.retail.cm.posif.ISpecialMethods"})]
    public interface IWireMethods : 
        com.wn.retail.cm.posif.IStandardMethods,
        com.wn.retail.cm.posif.IEndToEndMethods,
        com.wn.retail.cm.posif.ISpecialMethods
    {
    }

}
