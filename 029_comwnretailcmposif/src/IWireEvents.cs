using p0 = IKVM.Attributes.ImplementsAttribute;

namespace com.wn.retail.cm.posif
{
    [p0(new string[] {
    "com.wn.retail.cm.posif.IStandardEvents", 
    "com.wn.retail.cm.posif.ISpecialEvents"})]
    public interface IWireEvents : 
        com.wn.retail.cm.posif.IStandardEvents,
        com.wn.retail.cm.posif.IEndToEndEvents,
        com.wn.retail.cm.posif.ISpecialEvents
    {
    }

}
