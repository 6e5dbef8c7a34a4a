/*
 * Tare event; it carries the weight fixed at construction and dispatches to its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
  public class SecurityScaleTareEvent : SecurityScaleEvent
  {
    public int Weight { get; }


    public override void Accept(ISecurityScaleEventVisitor visitor)
    {
      visitor.Visit(this);
    }


    public SecurityScaleTareEvent(int weight)
    {
      Weight = weight;
    }
  }
}
