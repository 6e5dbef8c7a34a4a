/*
 * Text helpers for whitespace and digit checks and for word wrapping. SplitString normalizes
 * breaks and tabs and chooses by SplitMode which lines to rewrap. It hands those lines to a
 * private overload that breaks at spaces, or with a hyphen, and pads each line to maxLength
 * according to LineFormatting.
 */
using System;
using System.Collections.Generic;

namespace Core.Tools
{
	public class StringTools
	{
		public enum LineFormatting
		{
			Left,
			Right,
			Center,
			Justify
		}

		public enum SplitMode
		{
			EveryLine,
			EveryLineIfNotFormattedAlready,
			NotFittingLines
		}

		private static readonly System.Text.RegularExpressions.Regex whitespaceRegex = new System.Text.RegularExpressions.Regex("[ \t]+");

		/// <summary>
		/// Each whitespace character, newlines included, becomes one space, so the length is kept.
		/// </summary>
		public static string ReplaceWhitespacesWithSpaces(string str)
		{
			string res = "";
			for (int i = 0; i < str.Length; i++)
				if (char.IsWhiteSpace(str[i]))
					res += " ";
				else
					res += str[i];

			return res;
		}

		public static bool IsEmptyOrContainsOnlyWhitespaces(string str)
		{
			if (string.IsNullOrEmpty(str)) return true;

			for (int i = 0; i < str.Length; i++)
			{
				bool isWhitespace = char.IsWhiteSpace(str[i]);
				if (!isWhitespace)
					return false;
			}

			return true;
		}

		public static bool ContainsOnlyDigits(string str)
		{
			if (string.IsNullOrEmpty(str)) return false;

			for (int i = 0; i < str.Length; i++)
			{
				bool isDigit = str[i] >= '0' && str[i] <= '9';
				if (!isDigit)
					return false;
			}

			return true;
		}

		public static string[] SplitString(
			string inputString, int maxLength, LineFormatting lineFormatting, SplitMode mode)
		{
			// Below 2, a hyphenated cut would keep no characters and the loop would never advance.
			if (maxLength <= 1)
				throw new ArgumentOutOfRangeException("maxLength");

			// Dropping carriage returns turns CRLF into newlines, and tabs count as four spaces
			// when measuring.
			inputString = inputString.Replace("\r", "");
			inputString = inputString.Replace("\t", "    ");

			List<string> lines;
			switch (mode)
			{
				case SplitMode.EveryLine:
					lines = SplitString(inputString, maxLength, lineFormatting);
					break;
				case SplitMode.EveryLineIfNotFormattedAlready:
					string[] alt = System.Text.RegularExpressions.Regex.Split(inputString, "\n");
					// If every line already fits, lines are kept verbatim and unpadded; otherwise
					// everything is rewrapped.
					if (Array.TrueForAll(alt, s => s.Length <= maxLength))
					{
						lines = new List<string>();

						lines.AddRange(alt);
					}
					else
						lines = SplitString(inputString, maxLength, lineFormatting);

					break;
				case SplitMode.NotFittingLines:
					lines = new List<string>();
					string[] alt2 = inputString.Split('\n');
					lines.AddRange(alt2);
					// A too-long line is replaced in place by its padded pieces, which the loop
					// then passes over, while fitting lines stay unpadded.
					for (int i = 0; i < lines.Count; i++)
					{
						if (lines[i].Length > maxLength)
						{
							string ln = lines[i];
							lines.RemoveAt(i);
							lines.InsertRange(i, SplitString(ln, maxLength, lineFormatting));
						}
					}

					break;
				default:
					throw new ArgumentOutOfRangeException("mode");
			}

			return lines.ToArray();
		}

		private static List<string> SplitString(string inputString, int maxLength, LineFormatting lineFormatting)
		{
			inputString = inputString.Trim(' ');

			int index = 0;
			List<string> ret = new List<string>();
			while (index < inputString.Length)
			{
				string line = inputString.Substring(index);
				// find first "end-of-line"
				int endOfLineIndex = line.IndexOf('\n');

				// find last "word-end" before "end-of-line" or before maximum line length
				for (; endOfLineIndex >= 0 && (line[endOfLineIndex] != ' ' && line[endOfLineIndex] != '\n'); endOfLineIndex--)
				{
				}

				// if there is no word or the "end-of-line" is before the maximum line length, take it as line
				if (endOfLineIndex >= 0 && endOfLineIndex <= maxLength)
				{
					// A newline within maxLength ends the line, and it is kept so that index moves
					// past it.
					line = line.Substring(0, line.IndexOf('\n') + 1);
				}
				else
				{
					// shorten the line to the maximum length
					line = line.Substring(0, Math.Min(maxLength + 1, line.Length));

					// test whether new line is longer than the maximum length (or is even a whitespace)
					if (line.Length > maxLength)
					{
						// find last "word-end", remove following and take it as new line
						int lastSpace = line.LastIndexOf(' ');

						// Taking maxLength + 1 characters lets a full-width word followed by a
						// space fit, and Trim later drops that space.
						if (lastSpace >= 0)
							line = line.Substring(0, lastSpace + 1);
						else if (line.Length > maxLength)
						{
							// With no space, keep maxLength - 1 characters and a hyphen. With
							// maxLength 5 and "abcdefgh", the line is "abcd-" and index advances
							// by 4, so the next line starts at "efgh".
							line = line.Substring(0, line.Length - 2) + "-";
							index--;
						}
					}
				}

				index += line.Length;

				// remove beginning whitespaces for next line
				for (; index < inputString.Length && inputString[index] == ' '; index++)
				{
				}

				line = line.Trim();

				// add desired formatting
				switch (lineFormatting)
				{
					case LineFormatting.Left:
						line = line.PadRight(maxLength);
						break;
					case LineFormatting.Right:
						line = line.PadLeft(maxLength);
						break;
					case LineFormatting.Center:
						// The odd leftover space goes right: with maxLength 10, "abc" is padded
						// right to 7 and then left to 10, leaving 3 spaces before it and 4 after.
						line = line.PadRight(maxLength - (maxLength - line.Length) / 2);
						line = line.PadLeft(maxLength);
						break;
					case LineFormatting.Justify:
						int numwhitespaces = whitespaceRegex.Matches(line).Count;
						if (numwhitespaces > 0)
						{
							int remainingLengthAvailable = maxLength - line.Length;
							// Each gap gains avg spaces, then the remainder goes one each from the
							// left: maxLength 12 and "a b c" give avg 3, then one more space after
							// "a".
							int avg = remainingLengthAvailable / numwhitespaces;
							line = whitespaceRegex.Replace(line, m => m.Value + "".PadLeft(avg));

							remainingLengthAvailable = maxLength - line.Length;
							line = whitespaceRegex.Replace(line, m => m.Value + " ", remainingLengthAvailable);
						}
						else
						{
							line = line.PadRight(maxLength - (maxLength - line.Length) / 2);
							line = line.PadLeft(maxLength);
						}

						break;
				}

				ret.Add(line);
			}

			// Text ending in a newline gets one extra blank padded line, and empty text yields one
			// unpadded empty string.
			if (inputString.Length > 0 && inputString[inputString.Length - 1] == '\n')
				ret.Add("".PadLeft(maxLength));
			else if (inputString.Length == 0)
				ret.Add("");

			return ret;
		}
	}
}
