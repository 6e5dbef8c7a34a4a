/*
 * Wraps one add-item signal: the receipt positions, the input mode, the request time and optional
 * weighed-article data. From these it derives what the security scale needs to know about the
 * item. The article-level properties read only the first receipt position, but HasSecurityWeight
 * sums over all positions. The weight checks prefer a positive embedded weight and fall back to
 * the collected weight, and both Weight and IsMultiQuantityItem build on that test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CashRegister.Entities;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using PluInputMode = global::CashRegister.Entities.PluInputMode;


namespace SelfCheckout.SecurityScale.Interfaces.Entities
{
  public class SignalItemAddRequest
  {
    /// <summary>
    /// This is null when the item has no weight data; every weight check then yields 0 and false.
    /// </summary>
    private readonly WeighedArticleData weighedArticleData;


    public IReadOnlyList<ReceiptPosition> ReceiptPositions { get; }

    public DateTime RequestTime { get; }

    /// <summary>
    /// These properties all index the first position, so an empty ReceiptPositions list makes them
    /// throw.
    /// </summary>
    public Article Article => ReceiptPositions[0].Article;
    public string ArticlePlu => ReceiptPositions[0].Plu;
    public string ArticleFullPlu => ReceiptPositions[0].FullPlu;
    public ReceiptPositionType ReceiptPositionType => ReceiptPositions[0].Type;
    public Decimal3 Quantity => Decimal3.FromDBStorageType(ReceiptPositions[0].Quantity);
    public bool IsLightItem => Article.IsLightArticle;
    public bool IsNonWeighedItem => Article.IsNonWeighedArticle;
    public PluInputMode PluInputMode { get; }

    /// <summary>The weight the item was sold with (embedded in its code or weighed at the lane), 0 if none.</summary>
    public int Weight
    {
      get
      {
        int weight;
        // The boolean result is discarded; only the out weight is used, which is 0 when neither
        // weight is positive.
        IsWeighingItem(out weight);
        return weight;
      }
    }


    /// <summary>
    /// Returns true only for non-weighing items with a quantity above one. For example, quantity 3
    /// with no weight data gives true, while any item with a positive weight gives false.
    /// </summary>
    public bool IsMultiQuantityItem()
    {
      int weight;
      return !IsWeighingItem(out weight) && Quantity > Decimal3.One;
    }

    public bool IsWeighingItem(out int weight)
    {
      // A positive embedded weight wins. The collected weight is consulted only when the embedded
      // weight is missing or not positive.
      if (IsWeighingItemWithEmbeddedWeight(out weight))
      {
        return true;
      }

      weight = weighedArticleData?.CollectedWeight ?? 0;
      // With null data this compares null > 0, which is false. For example, embedded 0 and
      // collected 350 returns true with a weight of 350.
      return weighedArticleData?.CollectedWeight > 0;
    }


    public bool IsWeighingItemWithEmbeddedWeight(out int weight)
    {
      weight = weighedArticleData?.EmbeddedWeight ?? 0;
      return weighedArticleData?.EmbeddedWeight > 0;
    }


    public bool HasSecurityWeight(out int weight)
    {
      // This sums over every position, unlike the first-position properties. For example,
      // positions with security weights 120 and 0 give 120 and true.
      weight = ReceiptPositions.Sum(rp => rp.Article.SecurityWeight);
      return weight > 0;
    }


    public SignalItemAddRequest(DateTime requestTime, IReadOnlyList<ReceiptPosition> receiptPositions, PluInputMode pluInputMode, [CanBeNull] WeighedArticleData weighedArticleData) 
    {
      RequestTime = requestTime;
      ReceiptPositions = receiptPositions;
      PluInputMode = pluInputMode;
      this.weighedArticleData = weighedArticleData;
    }


    /// <summary>
    /// This overload stamps the request with the local current time.
    /// </summary>
    public SignalItemAddRequest(IReadOnlyList<ReceiptPosition> receiptPositions, PluInputMode pluInputMode,
      [CanBeNull] WeighedArticleData weighedArticleData) :
      this(DateTime.Now, receiptPositions, pluInputMode, weighedArticleData)
    {
    }
  }
}
