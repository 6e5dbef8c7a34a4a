/*
 * Weighing event for an item being added; it adds ScaleRealWeight to the add request kept by its
 * base class. Its constructor takes the weight first, unlike the added and rejected events.
 */
using SelfCheckout.SecurityScale.Interfaces.Entities;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
  public class SecurityScaleReceiptItemAddingEvent : SecurityScaleWeighingEvent
  {
    public int ScaleRealWeight { get; }


    public override void Accept(ISecurityScaleEventVisitor visitor)
    {
      visitor.Visit(this);
    }


    public SecurityScaleReceiptItemAddingEvent(int scaleRealWeight, SignalItemAddRequest addRequest) :
      base(addRequest)
    {
      ScaleRealWeight = scaleRealWeight;
    }
  }
}
