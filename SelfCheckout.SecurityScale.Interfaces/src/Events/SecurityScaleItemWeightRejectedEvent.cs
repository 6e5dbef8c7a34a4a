/*
 * Event for an item whose weight was rejected. Accept dispatches it to the matching visitor
 * overload. Article, PLU and quantity are read through the add request, so they follow its first
 * receipt position. Weight is fixed at construction.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
  public class SecurityScaleItemWeightRejectedEvent : SecurityScaleEvent
  {
    public SignalItemAddRequest AddRequest { get; }
    public Article Article => AddRequest.Article;
    public string Plu => AddRequest.ArticlePlu;
    public Decimal3 Quantity => AddRequest.Quantity;
    public int Weight { get; }


    public override void Accept(ISecurityScaleEventVisitor visitor)
    {
      visitor.Visit(this);
    }


    public SecurityScaleItemWeightRejectedEvent(SignalItemAddRequest addRequest, int weight)
    {
      AddRequest = addRequest;
      Weight = weight;
    }
  }
}
