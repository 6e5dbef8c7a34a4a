using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a full paper cut. Priner specific.
  /// </summary>
  public class PaperCutFullLine : ILine
  {
    /// <summary>
    /// internal constructor, blocking outside use
    /// </summary>
    internal PaperCutFullLine([NotNull] ParameterCollection orgParameters)
    {
      // Only the command parameters are kept; a full cut has no options of its own.
      this.OrgParameters = orgParameters ?? throw new ArgumentNullException(nameof(orgParameters));
    }

    /// <summary>
    /// the command making this line
    /// </summary>
    [NotNull]
    public ParameterCollection OrgParameters { get; }

    void ILine.AcceptVisitor(ILineVisitor lineVisitor)
    {
      lineVisitor.Visit(this);
    }
  }
}
