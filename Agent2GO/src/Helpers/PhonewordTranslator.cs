/*
 * Turns a phone number that may hold letters (a phoneword such as 0850-AGENT-24) into the digits
 * dialled on a phone keypad.
 */
using System.Text;

namespace Agent2GO.Helpers
{
    public static class PhonewordTranslator
    {
        static readonly string[] keypad = { "ABC", "DEF", "GHI", "JKL", "MNO", "PQRS", "TUV", "WXYZ" };

        public static string ToNumber(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
                return null;

            var number = new StringBuilder();
            foreach (var c in raw.ToUpperInvariant())
            {
                if (char.IsDigit(c) || c == '+' || c == '-')
                    number.Append(c);
                else
                    for (int key = 0; key < keypad.Length; key++)
                        if (keypad[key].IndexOf(c) >= 0)
                            number.Append(key + 2);
            }
            return number.ToString();
        }
    }
}
