/*
 * Reads values back out of a compact text form by recursive descent with one character of
 * lookahead. The constructor loads the whole string, and callers pull values through the public
 * parse methods in the order they were written; each ISerialize object's own parse method is one
 * such caller. Every method shares the current position, the current character and the end flag,
 * and only advance moves them forward. Each reader skips leading whitespace and scans characters
 * from a fixed set, and the object, array and enum-set readers recurse into the simpler ones. Any
 * mismatch raises a ParseException carrying the input and the position where reading failed.
 */
using System;
using com.wn.retail.cm.posif;
using ikvm.@internal;
using IKVM.Runtime;
using java.text;
using java.util;

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// <code>Parser</code> implements the <code>IParser</code> interface using a
	/// simple top-down recursive descent algorithm. Here are a few details:
	/// <ul>
	/// <li> Using a <code>StreamTokenizer</code> would seem like a good idea, but it
	///      often treats names as parts of real numbers, which sucks. </li>
	/// <li> The parser just does a one-character lookahead. </li>
	/// <li> No effort is made to check for inconsistencies in the serialized
	///      class specification (beyond raising <code>ParseException</code>). </li>
	/// <li> No collection types or <code>Date</code>s are supported. </li>
	/// </ul>
	/// </summary>
	public class Parser : java.lang.Object, IParser
	{
		private const string WHITESPACE = " \t\n\r";
		private const string DIGITS = "0123456789";
		private const string LETTERS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
		/// <summary>
		/// Shared by all instances and created on first use by getCallerId.
		/// </summary>
		private static CallerID callerId;
		private string _input;
		/// <summary>
		/// Index of the current character. It equals the input length once the end is reached,
		/// which keeps Substring calls up to it in range.
		/// </summary>
		private int _inputPosition;
		private bool _eof;
		/// <summary>
		/// Meaningful only while _eof is false; the tryChar overloads check _eof before reading it.
		/// </summary>
		private char _char;

		/// <summary>
		/// Moves one character forward and sets _eof when the position reaches the length. Calling
		/// it again at the end throws, so an unterminated string or array fails instead of looping.
		/// </summary>
		private void advance()
		{
			if (_eof)
			{
				throw new java.text.ParseException(_input, _inputPosition);
			}
			_inputPosition++;
			_eof = _inputPosition >= _input.Length;
			if (!_eof)
			{
				_char = _input[_inputPosition];
			}
		}

		private bool tryChar(char expected)
		{
			if (!_eof)
			{
				return _char == expected;
			}
			return false;
		}

		private bool tryChar(string chars)
		{
			if (!_eof)
			{
				return chars.IndexOf(_char) >= 0;
			}
			return false;
		}

		/// <summary>
		/// Reads an optional minus sign and a run of digits, then rejects magnitudes that need more
		/// than the given number of bits.
		/// </summary>
		private long parseDecimal(int bits)
		{
			skipWhitespace();
			bool negative = false;
			if (tryChar('-'))
			{
				negative = true;
				advance();
			}
			// The minus sign must be followed directly by a digit: "- 5" fails here because
			// scanCharSequence needs at least one matching character.
			string digits = scanCharSequence(DIGITS);
			try
			{
				long value = long.Parse(digits);
				// For 16 bits, 70000 >> 16 is 1, so the value is rejected. The check is skipped
				// for 64 bits because C# masks a long shift count to six bits, so a shift by 64
				// would shift by 0 and reject every nonzero value.
				long overflow = bits != 64 ? value >> bits : 0L;
				if (overflow != 0L)
				{
					throw new java.lang.RuntimeException();
				}
				// The sign is applied after the range check, so "-70000" is rejected for 16 bits
				// just like "70000".
				if (negative)
				{
					value = -value;
				}
				return value;
			}
			catch (Exception ex)
			{
				// The result is ignored, so any failure, including long.Parse overflowing on too
				// many digits, ends in the ParseException below at the position just after the
				// digits.
				ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping);
			}
			throw new java.text.ParseException(_input, _inputPosition);
		}

		private void skipWhitespace()
		{
			while (tryChar(WHITESPACE))
			{
				try
				{
					advance();
				}
				catch (Exception ex)
				{
					if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping) == null)
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Returns the maximal run of characters from chars starting at the current position, and
		/// throws if there is not at least one. At the end of input the run stops cleanly because
		/// tryChar returns false.
		/// </summary>
		private string scanCharSequence(string chars)
		{
			int start = _inputPosition;
			if (!tryChar(chars))
			{
				throw new java.text.ParseException(_input, _inputPosition);
			}
			do
			{
				advance();
			}
			while (tryChar(chars));
			return _input.Substring(start, _inputPosition - start);
		}

		/// <summary>
		/// Returns the current character and moves past it. Unlike tryChar, it fails at the end of
		/// input instead of returning a default.
		/// </summary>
		private char scanChar()
		{
			if (_eof)
			{
				throw new java.text.ParseException(_input, _inputPosition);
			}
			char current = _char;
			advance();
			return current;
		}

		/// <summary>
		/// Skips whitespace, then requires exactly c, for example the separator between array
		/// elements.
		/// </summary>
		public virtual void parseChar(char c)
		{
			skipWhitespace();
			scanChar(c);
		}

		/// <summary>
		/// Reads either the word null, which gives a null result, or an object starting with '{'.
		/// Any other word fails at its first letter.
		/// </summary>
		public virtual ISerialize parseObject(java.lang.Class clazz)
		{
			skipWhitespace();
			int inputPosition = _inputPosition;
			if (!tryChar('{'))
			{
				string name = scanCharSequence(LETTERS);
				if (java.lang.String.instancehelper_equals(name, (object)"null"))
				{
					return null;
				}
				throw new java.text.ParseException(_input, inputPosition);
			}
			try
			{
				// The '{' is not consumed here, so the new object's parse method starts reading at
				// it.
				ISerialize obj = (ISerialize)clazz.newInstance(Parser.getCallerId());
				obj.parse((IParser)this);
				return obj;
			}
			catch (Exception ex)
			{
				// Exceptions from creating or filling the object that map to a Java exception
				// become a ParseException at the position reached. Others are rethrown.
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			throw new java.text.ParseException(_input, _inputPosition);
		}

		/// <summary>
		/// Matches true or false in any letter case. Any other word fails at the position after it.
		/// </summary>
		public virtual bool parseBoolean()
		{
			skipWhitespace();
			string str = scanCharSequence(LETTERS);
			if (java.lang.String.instancehelper_equalsIgnoreCase(str, "true"))
			{
				return true;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(str, "false"))
			{
				return false;
			}
			throw new java.text.ParseException(_input, _inputPosition);
		}

		/// <summary>
		/// Unlike the other word readers, names may contain '_', which lets enum constant names be
		/// read.
		/// </summary>
		public virtual string parseName()
		{
			skipWhitespace();
			return scanCharSequence("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_");
		}

		public virtual java.lang.Enum parseEnum(java.lang.Class enumClass)
		{
			// Recorded before parseName skips whitespace, so an unknown constant is reported at
			// the start of that whitespace.
			int inputPosition = _inputPosition;
			string name = parseName();
			if (java.lang.String.instancehelper_equals(name, (object)"null"))
			{
				return null;
			}
			try
			{
				return java.lang.Enum.valueOf(enumClass, name);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			throw new java.text.ParseException(_input, inputPosition);
		}

		private char scanChar(char expected)
		{
			if (!tryChar(expected))
			{
				throw new java.text.ParseException(_input, _inputPosition);
			}
			advance();
			return expected;
		}

		/// <summary>
		/// Empty input starts already at the end, and _char is then never read.
		/// </summary>
		public Parser(string input)
		{
			_input = input;
			_inputPosition = 0;
			_eof = input.Length == 0;
			if (!_eof)
			{
				_char = _input[0];
			}
		}

		public virtual short parseShort()
		{
			return (short)parseDecimal(16);
		}

		public virtual int parseInt()
		{
			return (int)parseDecimal(32);
		}

		public virtual long parseLong()
		{
			return parseDecimal(64);
		}

		/// <summary>
		/// Reads the word null or a double-quoted string. A backslash takes the next character
		/// literally, so "a\"b" yields a"b.
		/// </summary>
		public virtual string parseString()
		{
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
			skipWhitespace();
			int inputPosition = _inputPosition;
			if (!tryChar('"'))
			{
				string word = scanCharSequence(LETTERS);
				if (java.lang.String.instancehelper_equals(word, (object)"null"))
				{
					return null;
				}
				throw new java.text.ParseException(_input, inputPosition);
			}
			advance();
			while (true)
			{
				// At the end of input, before a closing quote, scanChar throws.
				char c = scanChar();
				if (c != '"')
				{
					if (c == '\\')
					{
						c = scanChar();
					}
					stringBuffer.append(c);
				}
				else
				{
					break;
				}
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Only the word null is accepted; any date text fails at its start.
		/// </summary>
		public virtual Date parseDate()
		{
			skipWhitespace();
			int inputPosition = _inputPosition;
			string word = scanCharSequence(LETTERS);
			if (java.lang.String.instancehelper_equals(word, (object)"null"))
			{
				return null;
			}
			throw new java.text.ParseException(_input, inputPosition);
		}

		/// <summary>
		/// Reads null or '[' followed by comma-separated objects and ']'. "[]" gives an empty
		/// array, and "[a,]" fails because no object follows the comma.
		/// </summary>
		public virtual ISerialize[] parseArray(java.lang.Class elemClass)
		{
			skipWhitespace();
			int inputPosition = _inputPosition;
			if (!tryChar('['))
			{
				string word = scanCharSequence(LETTERS);
				if (java.lang.String.instancehelper_equals(word, (object)"null"))
				{
					return null;
				}
				throw new java.text.ParseException(_input, inputPosition);
			}
			advance();
			ArrayList arrayList = new ArrayList();
			while (true)
			{
				skipWhitespace();
				if (!tryChar(']'))
				{
					// A comma is required only before the second and later elements. Null elements
					// count toward the size.
					if (((List)arrayList).size() > 0)
					{
						parseChar(',');
					}
					ISerialize serialize = parseObject(elemClass);
					((List)arrayList).add((object)serialize);
				}
				else
				{
					break;
				}
			}
			advance();
			// Creating the array through elemClass gives it that runtime element type rather than
			// ISerialize.
			ISerialize[] objArray1 = (ISerialize[])java.lang.reflect.Array.newInstance(elemClass, ((List)arrayList).size());
			for (int index = 0; index < objArray1.Length; ++index)
			{
				objArray1[index] = (ISerialize)((List)arrayList).get(index);
			}
			return objArray1;
		}

		/// <summary>
		/// Same bracket-and-comma grammar as parseArray, with boolean words as elements.
		/// </summary>
		public virtual bool[] parseBooleanArray()
		{
			skipWhitespace();
			int inputPosition = _inputPosition;
			if (!tryChar('['))
			{
				string word = scanCharSequence(LETTERS);
				if (java.lang.String.instancehelper_equals(word, (object)"null"))
				{
					return null;
				}
				throw new java.text.ParseException(_input, inputPosition);
			}
			advance();
			ArrayList arrayList = new ArrayList();
			while (true)
			{
				skipWhitespace();
				if (!tryChar(']'))
				{
					if (((List)arrayList).size() > 0)
					{
						parseChar(',');
					}
					((List)arrayList).add((object)(parseBoolean() ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE));
				}
				else
				{
					break;
				}
			}
			advance();
			bool[] flagArray = new bool[((List)arrayList).size()];
			for (int index = 0; index < flagArray.Length; ++index)
			{
				flagArray[index] = ((java.lang.Boolean)((List)arrayList).get(index)).booleanValue();
			}
			return flagArray;
		}

		/// <summary>
		/// Reads null or a bracketed, comma-separated list of constants into an EnumSet. A repeated
		/// constant is stored once.
		/// </summary>
		public virtual EnumSet parseEnumSet(java.lang.Class enumClass)
		{
			skipWhitespace();
			int inputPosition = _inputPosition;
			if (!tryChar('['))
			{
				string word = scanCharSequence(LETTERS);
				if (java.lang.String.instancehelper_equals(word, (object)"null"))
				{
					return null;
				}
				throw new java.text.ParseException(_input, inputPosition);
			}
			advance();
			EnumSet data = EnumSet.noneOf(enumClass);
			while (true)
			{
				skipWhitespace();
				if (!tryChar(']'))
				{
					// The distinct count is nonzero after the first element, so from then on a
					// comma is always required.
					if (((AbstractCollection)data).size() > 0)
					{
						parseChar(',');
					}
					inputPosition = _inputPosition;
					java.lang.Enum enumVal = parseEnum(enumClass);
					// The element null is rejected at its start, because a set cannot hold it.
					if (enumVal == null)
					{
						throw new java.text.ParseException(_input, inputPosition);
					}
					((AbstractCollection)data).add((object)enumVal);
				}
				else
				{
					break;
				}
			}
			advance();
			return data;
		}

		/// <summary>
		/// Requires at least one whitespace character, unlike skipWhitespace.
		/// </summary>
		public virtual void parseWhitespace()
		{
			scanCharSequence(WHITESPACE);
		}

		/// <summary>
		/// Trailing whitespace is allowed, but anything after it fails at its first character.
		/// </summary>
		public virtual void parseEof()
		{
			skipWhitespace();
			if (!_eof)
			{
				throw new java.text.ParseException(_input, _inputPosition);
			}
		}

		/// <summary>
		/// Passed to Class.newInstance in parseObject as the caller identity.
		/// </summary>
		private static CallerID getCallerId()
		{
			if (Parser.callerId == null)
				Parser.callerId = (CallerID)new ParserCallerID();
			return Parser.callerId;
		}

		/// <summary>
		/// The interface versions return object; both forward to the typed methods.
		/// </summary>
		object IParser.parseObject(java.lang.Class clazz)
		{
			return (object)parseObject(clazz);
		}

		object IParser.parseArray(java.lang.Class elemClass)
		{
			return (object)parseArray(elemClass);
		}

		private sealed class ParserCallerID : CallerID
		{
			internal ParserCallerID()
			{
			}
		}
	}

}
