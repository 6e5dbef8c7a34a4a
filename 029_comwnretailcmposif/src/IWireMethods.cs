using p0 = IKVM.Attributes.ImplementsAttribute;
using h = IKVM.Attributes.HideFromReflectionAttribute;

namespace com.wn.retail.cm.posif
{
    [p0(new string[] {
    "com.wn.retail.cm.posif.IStandardMethods", 
    "com.wn.retail.cm.posif.ISpecialMethods"})]
    public interface IWireMethods : 
        com.wn.retail.cm.posif.IStandardMethods,
        com.wn.retail.cm.posif.IEndToEndMethods,
        com.wn.retail.cm.posif.ISpecialMethods
    {
    }

}
