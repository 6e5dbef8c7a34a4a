/*
 * Mutable scale data for one item: its code, an optional tolerance, a classification and the list
 * of recorded weights. A copy constructor produces an independent copy.
 */
using System.Collections.Generic;


namespace SelfCheckout.SecurityScale.Interfaces.Entities
{
  public class SecurityScaleItem
  {
    public string ItemCode { get; set; }
    public int? Tolerance { get; set; }
    public SecurityScaleItemClassification ItemClassification { get; set; }
    public List<SecurityScaleItemWeight> Weights { get; set; }


    public SecurityScaleItem() { }


    /// <summary>
    /// Each weight is cloned into a new list, so editing the copy's weights leaves the source
    /// unchanged. A null source.Weights makes ForEach throw.
    /// </summary>
    public SecurityScaleItem(SecurityScaleItem source)
    {
      ItemCode = source.ItemCode;
      Tolerance = source.Tolerance;
      ItemClassification = source.ItemClassification;
      Weights = new List<SecurityScaleItemWeight>();
      source.Weights.ForEach(w => Weights.Add(new SecurityScaleItemWeight(w)));
    }
  }
}
