using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.Internals;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a partial paper cut. Priner specific.
  /// </summary>
  public class PaperCutPartialLine : ILine
  {
    /// <summary>
    /// internal constructor, blocking outside use
    /// </summary>
    private PaperCutPartialLine([NotNull] ParameterCollection orgParameters, int? percentage)
    {
      this.OrgParameters = orgParameters ?? throw new ArgumentNullException(nameof(orgParameters));
      // Null means no usable percentage was given. The value is not range-checked, so 0, negative
      // numbers or numbers above 100 pass through unchanged.
      this.Percentage = percentage;
    }

    /// <summary>
    /// Part of paper to be leaved uncuted
    /// </summary>
    public int? Percentage { get; set; }

    /// <summary>
    /// the command making this line
    /// </summary>
    [NotNull]
    public ParameterCollection OrgParameters { get; }

    void ILine.AcceptVisitor(ILineVisitor lineVisitor)
    {
      lineVisitor.Visit(this);
    }

    internal static FactoryProductionResult Create([NotNull] ParameterCollection commandParameters, [CanBeNull] out ILine line)
    {
      var percentageParam = commandParameters.GetOrNull("percentage");
      // Text such as "abc" or an integer overflow is treated like an absent parameter instead of
      // an error.
      if(!String.IsNullOrEmpty(percentageParam) && int.TryParse(percentageParam, out var percentage))
      {
        line = new PaperCutPartialLine(commandParameters, percentage);
        return FactoryProductionResult.Ok;
      }
      else
      {
        line = new PaperCutPartialLine(commandParameters, null);
        return FactoryProductionResult.Ok;
      }
    }
  }
}
