using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a bitmap styled text line
  /// </summary>
  public class BitmapLine : ILine
  {
    /// <summary>
    /// internal constructor, blocking outside use
    /// </summary>
    internal BitmapLine([NotNull] string id, [NotNull] ParameterCollection orgParameters)
    {
      // Both arguments are checked even though the factory only passes a non-empty id.
      this.Id = id ?? throw new ArgumentNullException(nameof(id));
      this.OrgParameters = orgParameters ?? throw new ArgumentNullException(nameof(orgParameters));
    }

    /// <summary>
    /// the identifier of the logo
    /// </summary>
    [NotNull]
    public string Id { get; }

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
