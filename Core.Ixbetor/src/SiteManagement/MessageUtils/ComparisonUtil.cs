/*
 * Adapts a Comparison delegate to the IComparer interface, so a lambda can be passed to APIs such
 * as Array.Sort that take a comparer.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils
{
  public class ComparisonUtil<T> : IComparer<T>
  {
    private readonly Comparison<T> comparisonDelegate;

    public ComparisonUtil([NotNull] Comparison<T> comparisonDelegate)
    {
      this.comparisonDelegate = comparisonDelegate;
    }

    public int Compare(T x, T y)
    {
      return comparisonDelegate.Invoke(x, y);
    }
  }
}
