/*
 * Abstract base for events tied to an add request. It stores the request and exposes its article,
 * PLU and quantity by reading through it. Subclasses override Accept.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
  public abstract class SecurityScaleWeighingEvent : SecurityScaleEvent
  {
    public SignalItemAddRequest AddRequest { get; }
    public Article Article => AddRequest.Article;
    public string Plu => AddRequest.ArticlePlu;
    public Decimal3 Quantity => AddRequest.Quantity;


    protected SecurityScaleWeighingEvent(SignalItemAddRequest addRequest)
    {
      AddRequest = addRequest;
    }
  }
}
