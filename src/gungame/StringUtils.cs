/*
 * Text-formatting helpers. multiply2 doubles every number found in a string. intToSDKString writes
 * an integer digit by digit into a reused StringBuilder, with optional comma grouping.
 * timeToSDKString and moneyToSDKString build on intToSDKString. float2StringLimit2 formats to two
 * decimals.
 */
using System;
using System.Text;
using System.Globalization;


namespace gungame
{
	public class StringUtils
	{
        private static int MILLISECONDS_IN_SECOND = 1000;
        private static int SECONDS_IN_MINUTE = 60;
        private static int MINUTES_IN_HOUR = 60;

        /// <summary>
        /// Upper limit on the fractional-second digits that timeToSDKString will print.
        /// </summary>
        private static int MAX_TIME_DECIMALS =3;

        public StringUtils ()
		{
		}

        /// <summary>
        /// Copies non-numeric characters unchanged and replaces each run of digits and dots with
        /// the doubled value in "F2" invariant format. "$1.5" becomes "$3.00", and "2 coins"
        /// becomes "4.00 coins". A null or empty input returns an empty string.
        /// </summary>
        public static string multiply2(String price)
        {
            if (price == null || price.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder priceMultiply2 = new StringBuilder();
            StringBuilder numStr = new StringBuilder();
            char[] chars = price.ToCharArray();

            bool isNumber = false;
            for (int i = 0; i < chars.Length; i++)
            {
                char tmpChar = chars[i];
                if (tmpChar == '.')
                {
                    // A dot inside a number joins it as the decimal point. A dot before any digit
                    // is copied through as text.
                    if (isNumber)
                    {
                        numStr.Append(tmpChar);
                    }
                    else
                    {
                        priceMultiply2.Append(tmpChar);
                    }
                }
                else
                {
                    //数字
                    if ("0123456789".IndexOf(tmpChar) != -1)
                    {
                        isNumber = true;
                        numStr.Append(tmpChar);
                    }
                    else
                    {
                        if (isNumber)
                        {
                            isNumber = false;
                            float num = float.Parse(numStr.ToString(), CultureInfo.InvariantCulture);
                            num *= 2;
                            string numStr2 = string.Format(CultureInfo.InvariantCulture, "{0:F2}", num);
                            priceMultiply2.Append(numStr2);
                            numStr.Length = 0;
                        }
                        priceMultiply2.Append(tmpChar);
                    }
                }
            }

            // Flushes a number that runs to the end of the string, which the loop alone would
            // drop.
            if (isNumber)
            {
                isNumber = false;
                float num = float.Parse(numStr.ToString(), CultureInfo.InvariantCulture);
                num *= 2;
                string numStr2 = string.Format(CultureInfo.InvariantCulture, "{0:F2}", num);
                priceMultiply2.Append(numStr2);
                numStr.Length = 0;
            }
            return priceMultiply2.ToString();
        }

        public static void intToSDKString(int number, bool digitGrouping, StringBuilder deststring)
        {
            // Clears the builder first, so callers can reuse one StringBuilder across calls.
            deststring.Length = 0;
            const string digitSeparator = ",";

            bool isNegative = number < 0;
            if (isNegative) number = -number;

            if (number == 0)
            {
                deststring.Append(0);
            }
            else
            {
                // Walks the place values from 10^9 down to 1, extracting one digit each time and
                // skipping leading zeros.
                int quot = 1000000000;
                int rst = -1;
                bool isLeadingZeroOver = false;

                for (; quot > 0; quot /= 10)
                {
                    rst = number / quot;
                    if (rst != 0 || isLeadingZeroOver)
                    {
                        if (isNegative && !isLeadingZeroOver)
                        {
                            // The sign is written just before the first significant digit, so a
                            // negative number such as -45 becomes "-45".
                            if (deststring.Length == 0)
                                deststring.Append('-');
                            else
                                deststring[0] = '-';
                        }
                        isLeadingZeroOver = true;

                        deststring.Append((char)('0' + rst));

                        if (digitGrouping)
                        {
                            // A separator follows the billions, millions and thousands digits, so
                            // 1234567 becomes "1,234,567".
                            if (quot == 1000000000 || quot == 1000000 || quot == 1000)
                                deststring.Append(digitSeparator);
                        }
                    }
                    number -= rst * quot;
                }
            }
        }

        public static void timeToSDKString(float secondF, int decimalPlaces, StringBuilder deststring)
        {
            // Works in whole milliseconds, truncated toward zero.
            int ms = (int)(secondF * 1000);

            bool isNegative = false;
            if (ms < 0)
            {
                ms = -ms;
                isNegative = true;
            }

            int second = ms / MILLISECONDS_IN_SECOND;
            int minutes = second / SECONDS_IN_MINUTE;
            int hours = minutes / MINUTES_IN_HOUR;
            ms %= MILLISECONDS_IN_SECOND;
            second %= SECONDS_IN_MINUTE;
            minutes %= MINUTES_IN_HOUR;

            // Requests above 3 decimal places are capped at 3.
            decimalPlaces = decimalPlaces <= MAX_TIME_DECIMALS ? decimalPlaces : MAX_TIME_DECIMALS;

            int div = 1000;
            for (int i = 0; i < decimalPlaces; i++)
            {
                div /= 10;
            }
            // Keeps only the leading decimalPlaces digits of the milliseconds: with 2 places, 500
            // ms becomes 50.
            ms /= div;

            StringBuilder intString = new StringBuilder();

            deststring.Length = 0;
            if (isNegative)
                deststring.Append('-');

            // Hours appear only when non-zero. Minutes and seconds are always zero-padded to two
            // digits. For example, 3725.5 s with 2 places gives "01:02:05.50", and 65 s with 0
            // places gives "01:05".
            if (hours > 0)
            {
                intToSDKString(hours, false, intString);
                if (intString.Length == 1)
                    deststring.Append('0');
                deststring.Append(intString);
                deststring.Append(':');
            }

            intToSDKString(minutes, false, intString);
            if (intString.Length == 1)
                deststring.Append('0');
            deststring.Append(intString);
            deststring.Append(':');

            intToSDKString(second, false, intString);
            if (intString.Length == 1)
                deststring.Append('0');
            deststring.Append(intString);

            if (decimalPlaces > 0)
            {
                intToSDKString(ms, false, intString);
                deststring.Append('.');
                int length = intString.Length;
                // Pads with leading zeros so the fraction has exactly decimalPlaces digits: 5 ms
                // at 3 places prints ".005".
                if (length < decimalPlaces)
                {
                    for (int i = 0; (i + length) < decimalPlaces; i++)
                    {
                        deststring.Append('0');
                    }
                }
                deststring.Append(intString);
            }
        }

        public static void moneyToSDKString(int number, StringBuilder deststring)
        {
            intToSDKString(number, true, deststring);

            bool isNegative = number < 0;
            // For negative numbers, the leading '-' from intToSDKString is shifted out of the
            // builder.
            if (isNegative)
            {
                int length = deststring.Length;
                for (int i = 0; i < length - 1; i++)
                {
                    deststring[i] = deststring[i + 1];
                }
                deststring.Length = length - 1;
            }

            string tempString = deststring.ToString();
            deststring.Length = 0;
            // The builder was just cleared, so the minus sign is appended at position 0 and the
            // grouped digits follow it, for example "-1,000".
            if (isNegative)
            {
                if (deststring.Length == 0)
                    deststring.Append('-');
                else
                    deststring[0] = '-';
                deststring.Length = 1;
            }
            deststring.Append(tempString);
        }

        public static void copyString(StringBuilder str, int v)
		{
			str.Append (v);
		}
		
		public static void copyString(StringBuilder str, string v)
		{
			str.Append (v);
		}

		/// <summary>
		/// Truncates toward zero to two decimals, always padding to two digits, e.g. 3.5 → "3.50",
		/// 3.25 → "3.25" and -0.5 → "-0.50".
		/// </summary>
		public static string float2StringLimit2(float f)
		{
			string str = string.Empty;
			int hundredths=(int)(f*100);
			// Absolute values let the sign be added once at the end. This covers values like -0.5,
			// where whole is 0 and would carry no sign by itself.
			int whole=Math.Abs(hundredths/100);
			int fraction=Math.Abs(hundredths%100);
			if(fraction==0){
				str=whole+".00";
			}else if(fraction<10){
				str=whole+".0"+fraction;
			}else{
				str=whole+"."+fraction;
			}
			return hundredths<0 ? "-"+str : str;
		}
	}
}
