/*
 * Describes a removal signal: a list of removed items, each with an article, a PLU and a quantity,
 * plus a removal reason. Both top-level properties are settable and are null until assigned.
 */
using System.Collections.Generic;
using Core.Types;
using SelfCheckout.CashRegister.Entities;


namespace SelfCheckout.SecurityScale.Interfaces.Entities
{
  public class SignalItemRemovalRequest
  {
    public class Item
    {
      public Article Article { get; }
      public string Plu { get; }
      public Decimal3 Quantity { get; }


      public Item(Article article, string plu, Decimal3 quantity)
      {
        Article = article;
        Plu = plu;
        Quantity = quantity;
      }
    }


    public IReadOnlyList<Item> RemovedItems { get; set; }
    public string RemovalReason { get; set; }
  }
}
