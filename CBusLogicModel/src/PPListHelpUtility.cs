/*
 * Extension methods that read and write named entries in a list of PPAttribute, converting between
 * integers and their decimal or hex text. Each method finds its entry with SingleOrDefault on the
 * exact name. A missing name does nothing in the setters and gives false or "" in the getters. Two
 * entries with the same name make the call throw. Integers are written as space-separated text,
 * with hex as "0x" plus uppercase digits, and are read back from the entry's Values collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CBusLogicModel
{
    public static class PPListHelpUtility
    {
        public static bool GetHexIntValue(this List<PPAttribute> ppAttributes, string pp, ref List<int> output)
        {
            return GetIntValue(ppAttributes, pp, 16, ref output);
        }

        public static bool GetSingleHexIntValue(this List<PPAttribute> ppAttributes, string pp, ref int output)
        {
            List<int> values = new List<int>();

            if (GetHexIntValue(ppAttributes, pp, ref values))
            {
                // Takes only the first value; an entry whose Values is empty makes First throw.
                output = values.First();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns "" when the list is null, the entry is missing or its Values is null; otherwise
        /// returns the entry's Value.
        /// </summary>
        public static string GetSingleStrValue(this List<PPAttribute> ppAttributes, string pp)
        {
            return GetStrValue(ppAttributes, pp);
        }

        public static void SetIntHexValue(this List<PPAttribute> ppAttributes, string pp, IEnumerable<int> values)
        {
            SetIntValue(ppAttributes, pp, values, 16);
        }

        public static void SetSingleHexValue(this List<PPAttribute> ppAttributes, string pp, int value)
        {
            PPAttribute ppAttribute = ppAttributes.SingleOrDefault(x => x.Name == pp);
            if (ppAttribute == null)
            {
                return;
            }

            // For example, 255 is written as "0xFF".
            ppAttribute.Value = PPInt2Str(value, 16);
        }

        public static void SetIntValue(this List<PPAttribute> ppAttributes, string pp, 
            IEnumerable<int> values, int baseDecimal = 10)
        {
            PPAttribute ppAttribute = ppAttributes.SingleOrDefault(x => x.Name == pp);
            if (ppAttribute == null)
            {
                return;
            }

            // For example, [1, 26] in base 16 gives "0x1 0x1A" and in base 10 gives "1 26"; an
            // empty sequence gives "".
            ppAttribute.Value = string.Join(" ", values.Select(v => PPInt2Str(v, baseDecimal)));
        }

        public static void SetStrValue(this List<PPAttribute> ppAttributes, string pp, string values)
        {
            PPAttribute ppAttribute = ppAttributes.SingleOrDefault(x => x.Name == pp);
            if (ppAttribute == null)
            {
                return;
            }

            ppAttribute.Value = values;
        }

        public static void SetSingleStrValue(this List<PPAttribute> ppAttributes, string pp, string value)
        {
            PPAttribute ppAttribute = ppAttributes.SingleOrDefault(x => x.Name == pp);
            if (ppAttribute == null)
            {
                return;
            }

            // Writes ValueFull, not Value as SetStrValue does.
            ppAttribute.ValueFull = value;
        }

        private static bool GetIntValue(IEnumerable<PPAttribute> ppAttributes,
            string pp, int baseDecimal, ref List<int> output)
        {
            if (ppAttributes == null)
            {
                return false;
            }

            PPAttribute ppAttribute = ppAttributes.SingleOrDefault(x => x.Name == pp);
            if (ppAttribute == null || ppAttribute.Values == null)
            {
                return false;
            }

            // A list passed in is reused and cleared; a null reference is replaced by a new list,
            // which the caller sees through ref.
            output = output ?? new List<int>();
            output.Clear();
            // Each value is parsed with PPStr2Int, so text that is not a valid number in the base
            // throws.
            output.AddRange(ppAttribute.Values.Select(v => PPStr2Int(v, baseDecimal)));

            return true;
        }

        private static string GetStrValue(IEnumerable<PPAttribute> ppAttributes, string pp)
        {
            if (ppAttributes == null)
            {
                return "";
            }

            PPAttribute ppAttribute = ppAttributes.SingleOrDefault(x => x.Name == pp);
            if (ppAttribute == null || ppAttribute.Values == null)
            {
                return "";
            }

            return ppAttribute.Value;
        }

        /// <summary>
        /// Null gives 0. In base 16 a "0x" prefix of either case is removed, so "0x1A" gives 26 and
        /// "ff" gives 255. Eight hex digits wrap as two's complement, so "FFFFFFFF" gives -1.
        /// </summary>
        public static int PPStr2Int(string hex, int baseDecimal = 16)
        {
            if (hex == null)
            {
                return 0;
            }

            if (baseDecimal == 16 && hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) hex = hex.Substring(2);
            return Convert.ToInt32(hex, baseDecimal);
        }

        /// <summary>
        /// Negative numbers in hex print as eight digits (-1 gives "0xFFFFFFFF"), which PPStr2Int
        /// reads back to -1. Bases other than 16 fall back to decimal.
        /// </summary>
        private static string PPInt2Str(int i, int baseDecimal)
        {
            if (baseDecimal == 16)
            {
                return "0x" + string.Format("{0:X}", i);
            }
            else if (baseDecimal == 10)
            {
                return i.ToString();
            }

            return i.ToString();
        }
    }
}
