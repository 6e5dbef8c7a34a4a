using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.Parsing.Tokens;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a BARCODE styled text line
  /// </summary>
  public class BarcodeLine : ILine
  {
    /// <summary>
    /// internal constructor, blocking outside use
    /// </summary>
    internal BarcodeLine([NotNull] ParameterCollection orgParameters,
      [NotNull] string value,
      [NotNull] ReadOnlyList<BarcodeLine.BarcodeSymbology> symbologies,
      BarcodeLine.BarcodeAlignment alignment,
      BarcodeLine.BarcodeSize scale,
      BarcodeLine.BarcodeSize barHeight,
      BarcodeLine.TextDescriptionPosition textDescriptionPosition)
    {
      this.OrgParameters = orgParameters;
      this.Value = value;
      this.Symbologies = symbologies;
      this.Alignment = alignment;
      this.Scale = scale;
      this.BarHeight = barHeight;
      this.TextDescription = textDescriptionPosition;
    }

    /// <summary>
    /// the value to encode as barcode
    /// </summary>
    [NotNull]
    public string Value { get; }

    /// <summary>
    /// needed for multi barcode generation
    /// </summary>
    [NotNull]
    public ReadOnlyList<BarcodeSymbology> Symbologies { get; }

    /// <summary>
    /// alignment of the barcode image
    /// </summary>
    public BarcodeAlignment Alignment { get; }

    /// <summary>
    /// position of the human readable description
    /// </summary>
    public TextDescriptionPosition TextDescription { get; }

    /// <summary>
    /// The scale we want to use for generation
    /// </summary>
    public BarcodeSize Scale { get; }

    /// <summary>
    /// The scale we want to use for bar height
    /// </summary>
    public BarcodeSize BarHeight { get; }

    /// <summary>
    /// the command making this line
    /// </summary>
    [NotNull]
    public ParameterCollection OrgParameters { get; }

    void ILine.AcceptVisitor(ILineVisitor lineVisitor)
    {
      lineVisitor.Visit(this);
    }

    /// <summary>
    /// Try to create a BarcodeLine from a command
    /// </summary>
    /// <param name="command">the command input</param>
    /// <param name="line"></param>
    /// <returns></returns>
    [Pure, ContractAnnotation("=>true,line:notnull; =>false, line:null")]
    internal static bool TryCreate([NotNull] CommandToken command, [CanBeNull] out ILine line)
    {
      line = null;
      var parameters = command.Parameters;

      // val
      var value = parameters.GetOrNull("value");
      // A null or empty value rejects the whole command; the factory reports this as found but in
      // error.
      if(string.IsNullOrEmpty(value))
      {
        return false;
      }

      // parse symbologies
      var symbologies = ParseSymbologies(parameters.GetOrNull("symbologies"));

      // parse description position
      var textDescPosition = TextDescriptionPosition.Below;
      // Only the exact lowercase strings "above" and "none" change the position; any other text,
      // including different casing, falls back to below.
      var desc = parameters.GetOrDefault("human-desc", "below");
      if(desc == "above")
      {
        textDescPosition = TextDescriptionPosition.Above;
      }
      else if(desc == "none")
      {
        textDescPosition = TextDescriptionPosition.None;
      }

      // parse alignment
      var alignment = BarcodeAlignment.Center;
      // Same rule as the description: only exact "left" or "right" change the alignment,
      // everything else stays centered.
      var align = parameters.GetOrDefault("alignment", "center");
      if(align == "left")
      {
        alignment = BarcodeAlignment.Left;
      }
      else if(align == "right")
      {
        alignment = BarcodeAlignment.Right;
      }

      // scale + height
      var scale = ParseScale(parameters.GetOrNull("scale")) ?? BarcodeSize.Medium;
      // "bar-height" wins over the numeric "height"; the numeric one is read only when
      // "bar-height" is missing or unrecognised, and medium is the last fallback.
      var height = ParseScale(parameters.GetOrNull("bar-height"))
                  ?? ParseLegacyHeight(parameters.GetOrNull("height")) ?? BarcodeSize.Medium;

      // create the line
      line = new BarcodeLine(parameters, value, symbologies, alignment, scale, height, textDescPosition);

      return true;
    }

    [CanBeNull]
    private static BarcodeSize? ParseScale(string value)
    {
      if(String.IsNullOrEmpty(value))
      {
        return null;
      }

      // Sizes are case-insensitive and trimmed, so " XL " gives ExtraLarge; unknown codes give
      // null so the caller can fall back.
      switch(value.ToLowerInvariant().Trim())
      {
        case "xs":
          return BarcodeSize.ExtraSmall;
        case "s":
          return BarcodeSize.Small;
        case "m":
          return BarcodeSize.Medium;
        case "l":
          return BarcodeSize.Large;
        case "xl":
          return BarcodeSize.ExtraLarge;
        default:
          return null;
      }
    }

    [CanBeNull]
    private static BarcodeSize? ParseLegacyHeight([CanBeNull] string value)
    {
      if(String.IsNullOrEmpty(value))
      {
        return null;
      }

      // A value that is not an integer, such as "50%", yields null rather than a size.
      if(!Int32.TryParse(value, out var alignmentValue))
      {
        return null;
      }

      // Buckets run from the extremes inward, so the order of these checks matters: -75 gives
      // ExtraSmall, -50 gives Small, -32 to 32 gives Medium, 50 gives Large, 75 gives ExtraLarge.
      if(alignmentValue <= -66)
      {
        return BarcodeSize.ExtraSmall;
      }

      if(alignmentValue <= -33)
      {
        return BarcodeSize.Small;
      }

      if(alignmentValue >= 66)
      {
        return BarcodeSize.ExtraLarge;
      }

      if(alignmentValue >= 33)
      {
        return BarcodeSize.Large;
      }

      return BarcodeSize.Medium;
    }

    /// <summary>
    /// Shared instance returned whenever no symbologies are given, so an empty result is never
    /// null.
    /// </summary>
    [NotNull]
    private static readonly ReadOnlyList<BarcodeSymbology> EmptySymbologyList =
      new ReadOnlyList<BarcodeSymbology>(new BarcodeSymbology[] { });

    [NotNull]
    private static ReadOnlyList<BarcodeSymbology> ParseSymbologies([CanBeNull] string symbologies)
    {
      if(String.IsNullOrEmpty(symbologies))
      {
        return EmptySymbologyList;
      }

      // Names may be separated by spaces, commas or both; "EAN13, QRCODE" gives two entries.
      var parts = symbologies.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

      var list = new List<BarcodeSymbology>();

      foreach(var p in parts)
      {
        // Matching is case-insensitive; unknown names are silently dropped, and duplicates are
        // kept in input order.
        switch(p.ToUpperInvariant())
        {
          case "EAN13":
            list.Add(BarcodeSymbology.Ean13);
            break;
          case "ITF":
            list.Add(BarcodeSymbology.Itf);
            break;
          case "CODE128":
            list.Add(BarcodeSymbology.Code128);
            break;
          case "EAN128":
            list.Add(BarcodeSymbology.Ean128);
            break;
          case "CODE128PARSED":
            list.Add(BarcodeSymbology.Code128Parsed);
            break;
          case "PDF417":
            list.Add(BarcodeSymbology.Pdf417);
            break;
          case "DATAMATRIX":
            list.Add(BarcodeSymbology.DataMatrix);
            break;
          case "QRCODE":
            list.Add(BarcodeSymbology.QrCode);
            break;
          case "AZTEC":
            list.Add(BarcodeSymbology.Aztec);
            break;
        }
      }

      // Can be empty when every name was unknown; the line is still created.
      return new ReadOnlyList<BarcodeSymbology>(list);
    }

    /// <summary>
    /// Symbology...
    /// </summary>
    public enum BarcodeSymbology : long
    {
      /// <summary>EAN 13</summary>
      Ean13 = 104,

      /// <summary>ITF</summary>
      Itf = 106,

      /// <summary>Code 128</summary>
      Code128 = 110,

      /// <summary>EAN 128</summary>
      Ean128 = 120,

      /// <summary>Code 128 Parsed; ASCII char 30 and 31 indicate switch of Code sets</summary>
      Code128Parsed = 123,

      /// <summary>PDF417</summary>
      Pdf417 = 201,

      /// <summary>Data Matrix Barcode</summary>
      DataMatrix = 203,

      /// <summary>QR Coder</summary>
      QrCode = 204,

      /// <summary>Aztec...</summary>
      Aztec = 206,
    }

    /// <summary>
    /// Alignment of the barcode image in a text line
    /// </summary>
    public enum BarcodeAlignment
    {
      /// <summary>centered is default</summary>
      Center = 0,

      /// <summary>align left</summary>
      Left = 1,

      /// <summary>align right</summary>
      Right = 2
    }

    /// <summary>
    /// position of the human-readable (text) version
    /// </summary>
    public enum TextDescriptionPosition
    {
      /// <summary>below the barcode is default</summary>
      Below = 0,

      /// <summary>above the barcode</summary>
      Above = 1,

      /// <summary>human readable text is not printed below the barcode</summary>
      None = 2,
    }

    /// <summary>
    /// Size of generated barcode images
    /// </summary>
    public enum BarcodeSize
    {
      /// <summary>extra small (equivalent of the old height=-75 format)</summary>
      ExtraSmall = -2,

      /// <summary>small (equivalent of height=-50)</summary>
      Small = -1,

      /// <summary>medium (for scale only, equivalent of height=0)</summary>
      Medium = 0,

      /// <summary>large (equivalent of height=50)</summary>
      Large = +1,

      /// <summary>extra large (equivalent of height=75)</summary>
      ExtraLarge = +2
    }
  }
}
