/*
 * Event announcing that receipt items are about to be removed. It holds an immutable list of
 * items, each with an article, a PLU and a quantity, plus the removal reason. Each item works out
 * whether it is light from its article's SecurityWeightClass. Accept dispatches to the matching
 * visitor overload.
 */
using System.Collections.Generic;
using Core.Types;
using SelfCheckout.CashRegister.Entities;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
  public class SecurityScaleReceiptItemsRemovingEvent : SecurityScaleEvent
  {
    public class Item
    {
      public Article Article { get; }
      public string Plu { get; }
      public Decimal3 Quantity { get; }
      /// <summary>
      /// This is the same case-insensitive "light" test as in the removed event; a null or empty
      /// class gives false.
      /// </summary>
      public bool IsLightItem => !string.IsNullOrEmpty(Article.SecurityWeightClass) && Article.SecurityWeightClass.ToLower() == "light";


      public Item(Article article, string plu, Decimal3 quantity)
      {
        Article = article;
        Plu = plu;
        Quantity = quantity;
      }
    }


    public IReadOnlyList<Item> Items { get; }
    public string RemovalReason { get; }


    public override void Accept(ISecurityScaleEventVisitor visitor)
    {
      visitor.Visit(this);
    }


    public SecurityScaleReceiptItemsRemovingEvent(IReadOnlyList<Item> items, string removalReason)
    {
      Items = items;
      RemovalReason = removalReason;
    }
  }
}
