/*
 * Turns the object produced by evaluating an expression into a string, bool, int or decimal. Each
 * public method first matches the value's runtime type against plain decimals, the Decimal2/3/4
 * types, ints and strings. The bool, int and decimal methods then fall back to the value's
 * TypeConverter through TryConverter, and throw InvalidOperationException if that also fails. The
 * methods share no state, so they can be called in any order.
 */
namespace Core.Tools.SpringExpressions
{
	using System;
	using System.ComponentModel;

	using Core.Types;

	/// <summary>
	/// Interprets object instances in a safe way.
	/// </summary>
	internal static class SpringExpressionEvaluationResultInterpreter
	{
		/// <summary>
		/// Interprets the result as string.
		/// </summary>
		/// <param name="value">The result.</param>
		/// <returns>The interpreted value.</returns>
		[CanBeNull]
		public static string InterpretResultAsString(object value)
		{
			switch (value)
			{
				case string valueAsString:
					return valueAsString;
				// Returns whichever of the F2 text and the default text is longer, so the result
				// shows at least two decimals and never drops digits. For example, 1.5m gives
				// "1.50", while 1.2345m keeps "1.2345" because F2 would round it to "1.23".
				case decimal valueAsDecimal:
					string decimal2 = valueAsDecimal.ToString("F2");
					string defaultDecimal = valueAsDecimal.ToString();
					// On equal length the default text wins; for 1.50m both are "1.50".
					return decimal2.Length <= defaultDecimal.Length ? defaultDecimal : decimal2;
				case Decimal2 valueAsDecimal2:
					return valueAsDecimal2.ToFullPrecisionString();
				case Decimal3 valueAsDecimal3:
					return valueAsDecimal3.ToFullPrecisionString();
				case Decimal4 valueAsDecimal4:
					return valueAsDecimal4.ToFullPrecisionString();
				default:
					// A null value yields null rather than an exception.
					return value?.ToString();
			}
		}

		/// <summary>
		/// Interprets the result as bool, throws an exception if it cannot be interpreted.
		/// </summary>
		/// <param name="value">The result.</param>
		/// <returns>The interpreted value.</returns>
		/// <exception cref="System.InvalidOperationException">Thrown when value is not a valid Boolean.</exception>
		public static bool InterpretResultAsBoolThrowOnError([CanBeNull] object value)
		{
			switch (value)
			{
				case bool valueAsBool:
					return valueAsBool;
				case decimal valueAsDecimal:
					// Any nonzero number counts as true, so 0.01m gives true.
					return valueAsDecimal != decimal.Zero;
				case Decimal2 valueAsDecimal2:
					return valueAsDecimal2 != Decimal2.Zero;
				case Decimal3 valueAsDecimal3:
					return valueAsDecimal3 != Decimal3.Zero;
				case Decimal4 valueAsDecimal4:
					return valueAsDecimal4 != Decimal4.Zero;
				case int valueAsInt:
					return valueAsInt != 0;
				case string valueAsString:
					// bool.TryParse only accepts "true" or "false", ignoring case and surrounding
					// whitespace, so "1" or "yes" falls through to the converter.
					if (bool.TryParse(valueAsString, out bool stringParsed))
					{
						return stringParsed;
					}

					break;
			}

			if (TryConverter<bool>(value, out bool converted))
			{
				return converted;
			}

			throw new InvalidOperationException($"Result {value} cannot be converted to Boolean!");
		}

		/// <summary>
		/// Interprets the result as integer, throws an exception if it cannot be interpreted.
		/// </summary>
		/// <param name="value">The result.</param>
		/// <returns>The interpreted value.</returns>
		/// <exception cref="System.InvalidOperationException">Thrown when value is not a valid integer.</exception>
		public static int InterpretResultAsIntThrowOnError([CanBeNull] object value)
		{
			switch (value)
			{
				case int valueAsInt:
					return valueAsInt;
				case decimal valueAsDecimal:
					// The explicit cast truncates toward zero, so 2.9m gives 2 and -2.9m gives -2.
					// A value outside the Int32 range raises OverflowException instead of
					// InvalidOperationException.
					return (int)valueAsDecimal;
				case Decimal2 valueAsDecimal2:
					return (int)(decimal)valueAsDecimal2;
				case Decimal3 valueAsDecimal3:
					return (int)(decimal)valueAsDecimal3;
				case Decimal4 valueAsDecimal4:
					return (int)(decimal)valueAsDecimal4;
				case string valueAsString:
					// A string such as "2.5" fails here and continues to the converter fallback.
					if (int.TryParse(valueAsString, out int stringParsed))
					{
						return stringParsed;
					}

					break;
			}

			if (TryConverter<int>(value, out int converted))
			{
				return converted;
			}

			throw new InvalidOperationException($"Result {value} cannot be converted to Int32!");
		}

		/// <summary>
		/// Interprets the result as decimal, throws an exception if it cannot be interpreted.
		/// </summary>
		/// <param name="value">The result.</param>
		/// <returns>The interpreted value.</returns>
		/// <exception cref="System.InvalidOperationException">Thrown when value is not a valid decimal.</exception>
		public static decimal InterpretResultAsDecimalThrowOnError([CanBeNull] object value)
		{
			switch (value)
			{
				case decimal valueAsDecimal:
					return valueAsDecimal;
				case Decimal2 valueAsDecimal2:
					return (decimal)valueAsDecimal2;
				case Decimal3 valueAsDecimal3:
					return (decimal)valueAsDecimal3;
				case Decimal4 valueAsDecimal4:
					return (decimal)valueAsDecimal4;
				case int valueAsInt:
					return valueAsInt;
				case string valueAsString:
					// Parsing uses the current culture, so the decimal separator it accepts
					// depends on the thread's culture.
					if (decimal.TryParse(valueAsString, out decimal stringParsed))
					{
						return stringParsed;
					}

					break;
			}

			if (TryConverter<decimal>(value, out decimal converted))
			{
				return converted;
			}

			throw new InvalidOperationException($"Result {value} cannot be converted to Decimal!");
		}

		/// <summary>
		/// Reports false instead of throwing when the value is null, has no converter to T, or
		/// converts to null. On false, result is left at default(T).
		/// </summary>
		private static bool TryConverter<T>(object value, out T result)
		{
			result = default;

			if (value == null)
			{
				return false;
			}

			// The converter is looked up from the instance's runtime type. For a string that
			// failed parsing above, the base converter reports only a conversion to string, so the
			// caller ends in its exception.
			TypeConverter converter = TypeDescriptor.GetConverter(value);

			if (!converter.CanConvertTo(typeof(T)))
			{
				return false;
			}

			var converterResult = converter.ConvertTo(value, typeof(T));
			if (converterResult == null)
			{
				return false;
			}

			// This unboxes the converter's result to T.
			result = (T)converterResult;
			return true;
		}
	}
}
