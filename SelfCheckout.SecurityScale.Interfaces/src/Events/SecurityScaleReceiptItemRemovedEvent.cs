/*
 * Event for an item removed from the receipt. It stores the article, PLU, quantity and DeltaWeight
 * at construction and dispatches to its visitor overload.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
  public class SecurityScaleReceiptItemRemovedEvent : SecurityScaleEvent
  {
    public Article Article { get; }
    public string Plu { get; }
    public Decimal3 Quantity { get; }
    public int DeltaWeight { get; }
    /// <summary>
    /// The test ignores case: "Light" or "LIGHT" gives true, while a null or empty class gives
    /// false. A null Article makes it throw.
    /// </summary>
    public bool IsLightItem => !string.IsNullOrEmpty(Article.SecurityWeightClass) && Article.SecurityWeightClass.ToLower() == "light";


    public override void Accept(ISecurityScaleEventVisitor visitor)
    {
      visitor.Visit(this);
    }


    public SecurityScaleReceiptItemRemovedEvent(Article article, string plu, Decimal3 quantity, int deltaWeight)
    {
      Article = article;
      Plu = plu;
      Quantity = quantity;
      DeltaWeight = deltaWeight;
    }
  }
}
