/*
 * Gives runtime business-rule expressions static rounding, truncation, absolute value, min/max and
 * sign functions, plus a count of how many whole thresholds a value exceeds. Each operation has
 * one overload per numeric type an expression may pass: int, long, decimal, double, Decimal2,
 * Decimal3 and Decimal4. Integer overloads return their argument widened to decimal, because an
 * integer has no fraction to remove. Decimal2/3/4 overloads go through the decimal overloads of
 * Math, so they return a plain decimal, not the precision type they took. No method keeps state,
 * so calls share nothing and may come in any order.
 */
namespace Core.Tools.SpringExpressions
{
	using System;

	using global::Core.Types;

	/// <summary>
	///		Предоставляет контекст с функциями для использования в выражениях Spring.NET.
	/// </summary>
	[UsedImplicitly]
	[PublicAPI]
	public sealed class SpringExpressionMathContext
	{
		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Decimal Ceiling(int d)
		{
			// An int has no fractional part, so its ceiling is the value itself; widening to
			// decimal gives the same result type as the decimal overloads.
			return d;
		}

		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Decimal Ceiling(long d)
		{
			// Every long fits in decimal without loss, so the identity holds here too.
			return d;
		}

		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Decimal Ceiling(Decimal d)
		{
			// Rounds toward positive infinity: 2.1 gives 3 and -2.9 gives -2.
			return Math.Ceiling(d);
		}

		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Decimal Ceiling(Decimal2 d)
		{
			// The argument reaches the decimal overload of Math.Ceiling, and the result is a plain
			// decimal, e.g. 4.01 becomes 5.
			return Math.Ceiling(d);
		}

		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Decimal Ceiling(Decimal3 d)
		{
			// Any nonzero fraction counts, however small, so 7.001 becomes 8.
			return Math.Ceiling(d);
		}

		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Decimal Ceiling(Decimal4 d)
		{
			return Math.Ceiling(d);
		}

		/// <summary>
		///		Округляет число в большую сторону.
		/// </summary>
		public static Double Ceiling(Double d)
		{
			// Double semantics apply: NaN and infinities come back unchanged.
			return Math.Ceiling(d);
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Decimal Floor(int d)
		{
			// Flooring an int is the identity; only the type changes to decimal.
			return d;
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Decimal Floor(long d)
		{
			return d;
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Decimal Floor(Decimal d)
		{
			// Rounds toward negative infinity, which differs from Truncate for negatives: -2.5
			// floors to -3 but truncates to -2.
			return Math.Floor(d);
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Decimal Floor(Decimal2 d)
		{
			// Handled by the decimal overload of Math.Floor: 12.99 floors to 12 and -12.01 to -13.
			return Math.Floor(d);
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Decimal Floor(Decimal3 d)
		{
			return Math.Floor(d);
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Decimal Floor(Decimal4 d)
		{
			return Math.Floor(d);
		}

		/// <summary>
		///		Округляет число в меньшую сторону.
		/// </summary>
		public static Double Floor(Double d)
		{
			// NaN and infinities pass through unchanged, as in Ceiling(Double).
			return Math.Floor(d);
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Decimal Truncate(int d)
		{
			// No fraction to drop, so the int is returned widened to decimal.
			return d;
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Decimal Truncate(long d)
		{
			return d;
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Decimal Truncate(Decimal d)
		{
			// Drops the fraction toward zero: 7.9 gives 7 and -7.9 gives -7, so for negative
			// values the result is above Floor's.
			return Math.Truncate(d);
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Decimal Truncate(Decimal2 d)
		{
			// Same toward-zero rule, applied to the decimal value and returned as a plain decimal.
			return Math.Truncate(d);
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Decimal Truncate(Decimal3 d)
		{
			return Math.Truncate(d);
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Decimal Truncate(Decimal4 d)
		{
			return Math.Truncate(d);
		}

		/// <summary>
		///		Отбрасывает дробную часть числа.
		/// </summary>
		public static Double Truncate(Double d)
		{
			// Double truncation toward zero; NaN stays NaN.
			return Math.Truncate(d);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static int Abs(int value)
		{
			// Math.Abs throws OverflowException for int.MinValue, whose positive counterpart does
			// not fit in int; the long overload does the same for long.MinValue.
			return Math.Abs(value);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static long Abs(long value)
		{
			return Math.Abs(value);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static Double Abs(Double value)
		{
			// Never throws for double: NaN stays NaN and negative infinity becomes positive
			// infinity.
			return Math.Abs(value);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static Decimal Abs(Decimal value)
		{
			// The decimal range is symmetric, so Abs cannot overflow here.
			return Math.Abs(value);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static Decimal Abs(Decimal2 value)
		{
			// The result is a decimal, not a Decimal2.
			return Math.Abs(value);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static Decimal Abs(Decimal3 value)
		{
			return Math.Abs(value);
		}

		/// <summary>
		///		Абсолютная величина числа.
		/// </summary>
		public static Decimal Abs(Decimal4 value)
		{
			return Math.Abs(value);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static int Max(int val1, int val2)
		{
			// For ints the larger value is returned; ties give that same value.
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static long Max(long val1, long val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Double Max(Double val1, Double val2)
		{
			// If either argument is NaN the result is NaN.
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal val1, Decimal val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal val1, Decimal2 val2)
		{
			// All sixteen pairings of decimal and Decimal2/3/4 exist for Max and Min, so an
			// expression mixing those types finds an exact overload. Both values are compared as
			// decimals: Max of 1.5 and a Decimal4 holding 1.25 is 1.5.
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal val1, Decimal3 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal val1, Decimal4 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal2 val1, Decimal val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal2 val1, Decimal2 val2)
		{
			// Even when both arguments are Decimal2, the result is a plain decimal.
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal2 val1, Decimal3 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal2 val1, Decimal4 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal3 val1, Decimal val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal3 val1, Decimal2 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal3 val1, Decimal3 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal3 val1, Decimal4 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal4 val1, Decimal val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal4 val1, Decimal2 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal4 val1, Decimal3 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наибольшее из чисел.
		/// </summary>
		public static Decimal Max(Decimal4 val1, Decimal4 val2)
		{
			return Math.Max(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static int Min(int val1, int val2)
		{
			// Min mirrors Max, with the same overload set and the same decimal results.
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static long Min(long val1, long val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Double Min(Double val1, Double val2)
		{
			// A NaN in either argument yields NaN, as with Max.
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal val1, Decimal val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal val1, Decimal2 val2)
		{
			// Mixed pairs compare after both become decimal: Min of 0.5 and a Decimal3 holding
			// 0.499 is 0.499.
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal val1, Decimal3 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal val1, Decimal4 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal2 val1, Decimal val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal2 val1, Decimal2 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal2 val1, Decimal3 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal2 val1, Decimal4 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal3 val1, Decimal val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal3 val1, Decimal2 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal3 val1, Decimal3 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal3 val1, Decimal4 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal4 val1, Decimal val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal4 val1, Decimal2 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal4 val1, Decimal3 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает наименьшее из чисел.
		/// </summary>
		public static Decimal Min(Decimal4 val1, Decimal4 val2)
		{
			return Math.Min(val1, val2);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static int Sign(int value)
		{
			// Returns -1, 0 or 1.
			return Math.Sign(value);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static long Sign(long value)
		{
			return Math.Sign(value);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static double Sign(double value)
		{
			// The int from Math.Sign is widened to double; Math.Sign throws ArithmeticException
			// when the value is NaN.
			return Math.Sign(value);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static Decimal Sign(Decimal value)
		{
			// The decimal result holds -1, 0 or 1; a zero of any scale gives 0.
			return Math.Sign(value);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static Decimal Sign(Decimal2 value)
		{
			// The sign is taken after conversion to decimal and returned as a decimal.
			return Math.Sign(value);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static Decimal Sign(Decimal3 value)
		{
			return Math.Sign(value);
		}

		/// <summary>
		///		Возвращает знак числа.
		/// </summary>
		public static Decimal Sign(Decimal4 value)
		{
			return Math.Sign(value);
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(int value)
		{
			// An integer is already whole, so banker's rounding leaves it unchanged.
			return value;
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(long value)
		{
			return value;
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal value)
		{
			// Midpoints go to the even neighbour: 2.5 gives 2, 3.5 gives 4 and -2.5 gives -2; all
			// other values go to the nearest integer.
			return Math.Round(value, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Double Round(Double value)
		{
			// Only midpoints that double represents exactly are ties, e.g. 0.5 gives 0 and 1.5
			// gives 2.
			return Math.Round(value, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal2 value)
		{
			// The even rule is applied to the decimal value, and the result is a plain decimal.
			return Math.Round(value, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal3 value)
		{
			return Math.Round(value, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до целого по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal4 value)
		{
			return Math.Round(value, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(int value, int dec)
		{
			// dec is ignored, because an integer has no fractional digits to round.
			return value;
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(long value, int dec)
		{
			return value;
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal value, int dec)
		{
			// dec is the number of fractional digits kept, from 0 to 28; outside that range
			// Math.Round throws ArgumentOutOfRangeException. With dec 2, 1.005 gives 1.00 and
			// 1.015 gives 1.02.
			return Math.Round(value, dec, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Double Round(Double value, int dec)
		{
			// For double, dec must lie between 0 and 15. 2.675 is stored slightly below the
			// midpoint, so rounding it to 2 digits gives 2.67.
			return Math.Round(value, dec, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal2 value, int dec)
		{
			// If dec exceeds the digits the value holds, the value is returned unchanged, e.g. 1.5
			// with dec 4 stays 1.5.
			return Math.Round(value, dec, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal3 value, int dec)
		{
			return Math.Round(value, dec, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Округляет число до указанного количества дробных частей по правилам округления до чётного (по банковским правилам округления).
		/// </summary>
		public static Decimal Round(Decimal4 value, int dec)
		{
			return Math.Round(value, dec, MidpointRounding.ToEven);
		}

		/// <summary>
		///		Возвращает, сколько целых раз <paramref name="threshold"/> укладывается в превышение
		///		<paramref name="value"/> над <paramref name="thresholdOffset"/> (не меньше нуля).
		///		Если <paramref name="threshold"/> равен нулю, то вернётся 1, если <paramref name="value"/>
		///		больше или равно <paramref name="thresholdOffset"/>, иначе 0.
		/// </summary>
		public static int GetMult(decimal value, decimal threshold, decimal thresholdOffset)
		{
			// A zero threshold would make the division below divide by zero, so it is handled
			// first: the result is 1 when value reaches thresholdOffset and 0 otherwise.
			if (threshold == 0m)
				return value >= thresholdOffset ? 1 : 0;

			// Only the part of value above the offset counts; a value below the offset turns
			// negative here.
			value -= thresholdOffset;
			// Floor of the quotient counts whole thresholds: value 250, threshold 100 and offset
			// 30 give 220 / 100 = 2.2, so 2. The cast throws OverflowException if the quotient is
			// outside int range.
			int mult = (int)decimal.Floor(value / threshold);
			// Negative counts become zero: value 10, offset 30 and threshold 100 give floor(-0.2)
			// = -1, returned as 0. A negative threshold turns any positive excess negative, so
			// that case also returns 0.
			return Math.Max(0, mult);
		}

		/// <summary>
		///		Содержит единственный экземпляр класса <see cref="SpringExpressionMathContext"/>.
		/// </summary>
		public static readonly SpringExpressionMathContext Instance = new SpringExpressionMathContext();
	}
}
