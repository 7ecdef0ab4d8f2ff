/*
 * Builds strings of random capital letters from one shared Random seeded with the clock ticks
 * truncated to an int.
 */
using System;
using System.Linq;
using System.Text;

namespace Agent2GO.Helpers
{
    public class TextGenerator
    {
        static Random random = new Random((int)DateTime.Now.Ticks);
        //--RandomString: Verilen boyutta rastgele string verir.
        public static string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            char ch;
            // A size of zero or less skips the loop and returns an empty string.
            for (int i = 0; i < size; i++)
            {
                // NextDouble lies in [0,1), so 26*r+65 floors to a value from 65 to 90, 'A' to
                // 'Z'; for example r=0.5 gives 78, which is 'N'.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            return builder.ToString();
        }
    }
}
