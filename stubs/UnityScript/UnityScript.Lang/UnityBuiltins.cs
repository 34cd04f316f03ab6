// Stand-in for the UnityScript/Boo runtime, written for this project.
// UnityScript.Lang.UnityBuiltins: JavaScript's global parseInt/parseFloat.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// The leading integer of value ("42px" -> 42, " -7" -> -7);
		// 0 when there is none.
		public static int parseInt(string value)
		{
			if (value == null)
			{
				return 0;
			}
			int i = SkipWhitespace(value, 0);
			int start = i;
			if (i < value.Length && (value[i] == '+' || value[i] == '-'))
			{
				i++;
			}
			int digitsStart = i;
			while (i < value.Length && value[i] >= '0' && value[i] <= '9')
			{
				i++;
			}
			if (i == digitsStart)
			{
				return 0;
			}
			long result;
			if (!long.TryParse(value.Substring(start, i - start), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out result))
			{
				return value[start] == '-' ? int.MinValue : int.MaxValue;
			}
			if (result > int.MaxValue)
			{
				return int.MaxValue;
			}
			if (result < int.MinValue)
			{
				return int.MinValue;
			}
			return (int)result;
		}

		// The leading decimal number of value ("1.5m" -> 1.5, "2e3" -> 2000,
		// "Infinity"); 0 when there is none. The decimal point is '.', and also
		// the current culture's separator, since the game parses the strings
		// float.ToString() gave it.
		public static float parseFloat(string value)
		{
			if (value == null)
			{
				return 0f;
			}
			int i = SkipWhitespace(value, 0);
			bool negative = false;
			if (i < value.Length && (value[i] == '+' || value[i] == '-'))
			{
				negative = value[i] == '-';
				i++;
			}
			if (string.CompareOrdinal(value, i, "Infinity", 0, 8) == 0 || (i < value.Length && value[i] == '\u221E'))
			{
				return negative ? float.NegativeInfinity : float.PositiveInfinity;
			}
			System.Text.StringBuilder number = new System.Text.StringBuilder();
			number.Append(negative ? '-' : '+');
			int mantissaDigits = 0;
			while (i < value.Length && char.IsAsciiDigit(value[i]))
			{
				number.Append(value[i++]);
				mantissaDigits++;
			}
			string culturePoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			int pointLength = 0;
			if (i < value.Length && value[i] == '.')
			{
				pointLength = 1;
			}
			else if (!string.IsNullOrEmpty(culturePoint) && string.CompareOrdinal(value, i, culturePoint, 0, culturePoint.Length) == 0)
			{
				pointLength = culturePoint.Length;
			}
			if (pointLength > 0)
			{
				int j = i + pointLength;
				string fraction = "";
				while (j < value.Length && char.IsAsciiDigit(value[j]))
				{
					fraction += value[j++];
				}
				if (mantissaDigits > 0 || fraction.Length > 0)
				{
					number.Append('.').Append(fraction);
					mantissaDigits += fraction.Length;
					i = j;
				}
			}
			if (mantissaDigits == 0)
			{
				return 0f;
			}
			if (i < value.Length && (value[i] == 'e' || value[i] == 'E'))
			{
				int j = i + 1;
				string exponent = "";
				if (j < value.Length && (value[j] == '+' || value[j] == '-'))
				{
					exponent += value[j++];
				}
				int exponentDigits = 0;
				while (j < value.Length && char.IsAsciiDigit(value[j]))
				{
					exponent += value[j++];
					exponentDigits++;
				}
				if (exponentDigits > 0)
				{
					number.Append('e').Append(exponent);
				}
			}
			double result;
			if (!double.TryParse(number.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				return 0f;
			}
			return (float)result;
		}

		private static int SkipWhitespace(string value, int i)
		{
			while (i < value.Length && char.IsWhiteSpace(value[i]))
			{
				i++;
			}
			return i;
		}
	}
}
