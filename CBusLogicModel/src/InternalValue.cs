/*
 * Holds unit values as lists of hex byte strings and packs them into a device memory image.
 * PPAttribute keeps its entries in the Values list. Its typed properties read entries through
 * GetValue or straight from Values, and every property write goes through SetValue. SetValue
 * rewrites "$" prefixes, sets HasBeenChanged and raises PropertyChanged as "Value", unless the
 * shared static bInitialiseMode is set. PPHelper's static methods write such values into a byte
 * array at offsets taken from an XML parameter element, compute the template CRC over value text,
 * split numbers into a 16-bit integer and a power-of-ten exponent, and classify strings by
 * character range.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Xml.Linq;

namespace CBusLogicModel
{
    /// <summary>
    /// Marker attribute with no data, placed on the PPAttribute members that expose the stored
    /// entries in a particular form.
    /// </summary>
    class ValueVariant : Attribute
    {
        public ValueVariant() 
        { 
        }
    }

    /*
     * Models a value that The user may wish to see, change or the simulator may need to alter
     */
    public class PPAttribute : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// SetValue sets this to true when it stores a new or different entry outside initialise
        /// mode; nothing in this class sets it back to false, so callers must clear it.
        /// </summary>
        public bool HasBeenChanged
        {
            get;
            set;
        }

        public string Name { get; set; }

        /// <summary>
        /// Holds the internal value of the attribute as a string of one or more byte values(a byte array!)
        /// </summary>
        [ValueVariant]
        public string Value
        {
            // Joins the entries with single spaces, so entries ["0x1", "0xFF"] read as "0x1 0xFF".
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string v in Values)
                {
                    if (sb.Length > 0) 
                        sb.Append(" ");

                    sb.Append(v);
                }

                return sb.ToString();
            }

            set
            {
                if (value != null)
                {
                    // Each space-separated token overwrites the entry at the same index, and
                    // entries past the token count are kept, so setting "0x5 0x6" over ["0x1",
                    // "0x2", "0x3"] leaves ["0x5", "0x6", "0x3"]; tokens pass through SetValue, so
                    // "$" prefixes become "0x".
                    string[] values = value.Split(' ');

                    for (int i = 0; i < values.Length; i++)
                    {
                        SetValue(i, values[i]);
                    }
                }
                else
                {
                    // A null value only nulls entry 0; the other entries stay as they were.
                    SetValue(0, null);
                }
            }
        }
        /// <summary>
        /// Reads exactly like Value, but the setter clears the list and stores the whole string,
        /// spaces included, as the single entry 0.
        /// </summary>
        public string ValueFull
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string v in Values)
                {
                    if (sb.Length > 0)
                        sb.Append(" ");

                    sb.Append(v);
                }

                return sb.ToString();
            }

            set
            {
                if (value != null)
                {
                    // Clearing first is what makes the result a one-entry list; without it, old
                    // entries past index 0 would remain and show up in the getter.
                    Values.Clear();
                    SetValue(0, value);
                }
                else
                {
                    Values.Clear();
                    SetValue(0, null);
                }
            }
        }
        public string ValueAsUtf8String
        {
            get
            {
                string retStr = "";
                // A missing, empty or "0x0" entry 0 means an empty string, so no decoding is
                // attempted.
                if ((Values != null) && (Values.Count > 0) && (Values[0] != null) && (Values[0].Length >= 1) && (Values[0].Equals("0x0") == false))
                {
                    try
                    {
                        byte[] bytes = new byte[64];
                        // At most 64 entries are decoded, which matches the 64-byte buffer, and
                        // maxLen shrinks to the index of the first null, empty or "0x0" entry so
                        // the terminator is not decoded.
                        int maxLen = (Values.Count < 64) ? Values.Count : 64;
                        for (int i = 0; i < maxLen; i++)
                        {
                            if ((Values[i] == null) || (Values[i].Length < 1) || (Values[i].Equals("0x0")))
                            {
                                maxLen = i; // Null terminator found
                                break;
                            }
                            // Convert.ToInt32 with base 16 accepts the "0x" prefix, so "0x41"
                            // becomes 65; malformed text raises FormatException, which is logged,
                            // and the getter then returns an empty string.
                            bytes[i] = (byte)Convert.ToInt32(Values[i], 16);
                        }
                        retStr = System.Text.Encoding.UTF8.GetString(bytes, 0, maxLen); // skip the null terminator
                    }
                    catch (ArgumentException e)
                    {
                        SharpLogger.Log.LogException(e);
                    }
                    catch (FormatException e)
                    {
                        SharpLogger.Log.LogException(e);
                    }
                    catch (OverflowException e)
                    {
                        SharpLogger.Log.LogException(e);
                    }

                }
                return retStr;
            }

            set
            {
                try
                {
                    // Clearing first drops any tail left over from a longer previous string before
                    // the new bytes are written from index 0.
                    Values.Clear();
                    if (string.IsNullOrEmpty(value))
                    {
                        // Null or empty input is stored as the single terminator entry "0x0",
                        // which the getter reads back as an empty string.
                        SetValue(0, "0x0");
                    }
                    else
                    {
                        int i = 0;
                        // Each UTF-8 byte becomes one entry, so "AB" is stored as ["0x41", "0x42",
                        // "0x0"] and a two-byte character takes two entries.
                        foreach (byte b in System.Text.UTF8Encoding.UTF8.GetBytes(value))
                        {
                            SetValue(i++, string.Format("0x{0:X}", b));
                            if ((i >= 63) || (b == 0)) // Max single memory allocation  = 64
                                break;
                        }
                        // The terminator always follows the last written byte; with the 63-entry
                        // cap the list holds at most 64 entries, the same limit the getter reads.
                        SetValue(i, "0x0");
                    }
                }
                catch (ArgumentException e)
                {
                    SharpLogger.Log.LogException(e);
                }
                catch (FormatException e)
                {
                    SharpLogger.Log.LogException(e);
                }
                catch (OverflowException e)
                {
                    SharpLogger.Log.LogException(e);
                }
            }
        }
        /// <summary>
        /// To give you indexed access to the byte array
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        [ValueVariant]
        public string this[int i]
        {
            // Out-of-range reads give null rather than throwing; writes past the end are appended
            // at the next free index (see SetValue).
            get
            {
                return GetValue(i);
            }

            set
            {
                SetValue(i, value);
            }
        }

        /// <summary>
        /// Allows the logic code to access the first value (for sensible naming!)
        /// </summary>
        [ValueVariant]
        public string Value1
        {
            get
            {
                return GetValue(0);
            }

            set
            {
                SetValue(0, value);
            }
        }
        /// <summary>
        /// Helper functions for logic code to extract a boolean value from the internal byte array
        /// </summary>
        [ValueVariant]
        public bool ValueAsBool
        {
            get
            {
                string s = GetValue(0);
                // Only the exact text "0x0" reads as false; "0x00", "0" or a missing entry (null)
                // all read as true.
                return s == "0x0" ? false : true;
            }

            set
            {
                SetValue(0, value ? "0x1" : "0x0");
            }
        }

        /// <summary>
        /// Helpers functions ofr the logic code to extract a numeric value from the interal byte array
        /// </summary>
        [ValueVariant]
        public int ValueAsPercent
        {
            get
            {
                // Maps 0-255 to 0-100, adding a half unit before scaling and truncating the
                // result: 128 gives (128.5 × 100) / 255 = 50.39, so 50, and 255 gives 100.
                double ad = ValueAsInt + 0.5;
                ad *= 100.0;
                ad /= 255.0;
                int value = (int)ad;
                return value;
            }

            set
            {
                // This is the inverse mapping: 50 gives (50.5 × 255) / 100 = 128.775, stored as
                // 128, and 100 gives 256, which the ValueAsInt setter clamps to 255.
                double ad = value + 0.5;
                ad *= 255.0;
                ad /= 100.0;
                ValueAsInt = (int)ad;
            }
        }
        
        [ValueVariant]
        public int ValueAsInt
        {
            get
            {
                string s = GetValue(0);

                // Entry 0 is read as hex when it has a 0x prefix in either case and as decimal
                // otherwise, so "0x1A" and "26" both give 26; a missing entry or bad text throws
                // instead of returning a default.
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    s = s.Substring(2);
                    int iv = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber);
                    return iv;
                }
                else
                {
                    int iv = Int32.Parse(s); 
                    return iv;
                }
            }

            set
            {
                // Values are clamped to one byte and written as uppercase hex without padding: 300
                // becomes "0xFF", 10 becomes "0xA" and -5 becomes "0x0".
                if (value > 255)
                    value = 255;
                if (value < 0)
                    value = 0;
                SetValue(0, string.Format("0x{0:X}", value));
            }
        }
        
        [ValueVariant]
        public int ValuesAsInt
        {
            get
            {
                int value = 0;
                // Treats the entries as a little-endian number: each token is parsed as hex and
                // weighted by 256 to the power of its index, so "0x34 0x12" gives 0x34 + 0x12 ×
                // 256 = 4660 (0x1234); tokens without a prefix are parsed as hex too.
                string[] allValues = ValueFull.Split(' ');

                for (int i = 0; i < allValues.Length; i++)
                {
                    if (allValues[i].StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    {
                        allValues[i] = allValues[i].Substring(2);
                    }                
                    value += (Int32.Parse(allValues[i], System.Globalization.NumberStyles.HexNumber) * (int)Math.Pow(256.0, i));
                
                }

                return value;
            }
        }

        /// <summary>
        /// Helper functions for working with the internal byte array
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private string GetValue(int i)
        {
            // Any index at or past the end returns null, so readers see a missing entry rather
            // than an exception.
            if (Values.Count > i)
            {
                return Values[i];
            }
            else
            {
                return null;
            }
        }

        private void SetValue(int i, string value)
        {
            if ("0xffffffff".Equals(value)) // FF (255 0xFF) is an all channels code and is used with templates
                value = "0xff";
            // A "$x" prefix loses only the "$" and gains a leading "0", so "$x1a" becomes "0x1a"
            // with its case kept; a plain "$" prefix becomes "0x" with the digits uppercased, so
            // "$1a" becomes "0x1A".
            if (!string.IsNullOrEmpty(value) && value.StartsWith("$x"))
            {
                value = value.Substring(1);
                value = "0" + value;
            }
            else if (!string.IsNullOrEmpty(value) && value.StartsWith("$"))
            {
                value = value.Substring(1);
                value = "0x" + value;
                value = value.Substring(0, 2) + value.Substring(2).ToUpper();
            }

            bool changed = false;
            // String != compares contents, so writing the same text again neither marks the
            // attribute changed nor raises an event.
            if (Values.Count > i)
            {             
                if (Values[i] != value)
                {
                    Values[i] = value;
                    
                    // While the static bInitialiseMode is true the value is stored silently:
                    // HasBeenChanged keeps its old state and PropertyChanged is not raised.
                    if (!bInitialiseMode)
                    {
                        HasBeenChanged = true;
                        changed = true;
                    }
                }
            }
            else
            {
                // An index at or past the end is appended at the next free slot, not at i:
                // SetValue(5, ...) on a two-entry list stores the value at index 2.
                Values.Add(value);

                if (!bInitialiseMode)
                {
                    HasBeenChanged = true;
                    changed = true;
                }
            }

            if (changed)
            {
                // The event always names "Value", whichever property made the change, so a
                // listener such as LogicAttribute reacts to every write.
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Changes made directly to this list, including the Clear calls in the setters, bypass
        /// SetValue, so they neither set HasBeenChanged nor raise PropertyChanged for "Value".
        /// </summary>
        public readonly System.ComponentModel.BindingList<string> Values = new System.ComponentModel.BindingList<string>();
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// Because this flag is static, every PPAttribute shares it: while it is true, SetValue on
        /// any instance stores values without flagging changes or notifying listeners.
        /// </summary>
        public static bool bInitialiseMode = false;
    }

    public class PPHelper
    {
        #region Memory Map functions
        /// <summary>
        /// Writes a parameter's values into memory at the parameter's Address, which is hex with an
        /// optional leading '$'. Addresses below 0x100 are ignored and the rest are offset so that
        /// 0x100 is memory[0]; for example "$0105" writes from memory[5]. The int, long and bit
        /// types take their data from values, while string and sixbit take strValue. Any failure is
        /// logged with the parameter name and values and then rethrown as a new Exception.
        /// </summary>
        public static void SetMemoryFromParamStringValue(
            ref byte[] memory,
            XElement param,
            System.Collections.ObjectModel.Collection<string> values,
            string strValue)
        {
            try
            {
                int addr = int.Parse(((string)param.Element("Address")).
                    TrimStart(new char[] { '$' }), System.Globalization.NumberStyles.AllowHexSpecifier);
                if (addr < 0x100)
                    return;
                addr -= 0x100;
                // The optional elements default to one element with no skip, held in an 8-bit
                // field at bit 0.
                int arraySize = 1;
                if (param.Element("ArraySize") != null)
                    arraySize = (int)param.Element("ArraySize");
                int arraySkip = 0;
                if (param.Element("ArraySkip") != null)
                    arraySkip = (int)param.Element("ArraySkip");

                int bitSize = 8;
                if (param.Element("BitSize") != null)
                    bitSize = (int)param.Element("BitSize");
                int bitAddr = 0;
                if (param.Element("BitAddress") != null)
                    bitAddr = (int)param.Element("BitAddress");

                string type = (string)param.Element("Type");

                if (type.Equals("int"))
                {
                    // Each value is parsed as hex, masked to bitSize bits, shifted to bitAddr and
                    // merged so bits outside the field keep their old state: bitSize 4, bitAddr 4
                    // and "0xA" turn byte 0x35 into 0xA5. The number of values sets how many
                    // elements are written; ArraySize only has to be positive.
                    int mask = (1 << bitSize) - 1;
                    if (arraySize > 0)
                    {
                        foreach (string value in values)
                        {
                            int mask2 = mask;
                            int newValue = Convert.ToInt32(value, 16);
                            newValue &= mask;
                            if (bitAddr > 0)
                            {
                                newValue <<= bitAddr;
                                mask2 <<= bitAddr;
                            }

                            int mem = memory[addr];
                            mem &= ~(mask2 & 0xff);
                            mem |= (newValue & 0xff);
                            memory[addr] = (byte)(mem & 0xff);
                            // A field that reaches past bit 7 also updates the following byte with
                            // the high part of the value and mask, and the address then advances
                            // by a further 1 + arraySkip.
                            if (mask2 > 0xff)
                            {
                                mem = memory[addr + 1];
                                mem &= (~mask2 & 0xff00) >> 8;
                                mem |= (newValue & 0xff00) >> 8;
                                memory[addr + 1] = (byte)mem;
                                addr += (1 + arraySkip);
                            }
                            addr += (1 + arraySkip);
                        }
                    }
                }
                else if (type.Equals("long"))
                {
                    if (arraySize > 0)
                    {
                        int i = 0;
                        foreach (string value in values)
                        {
                            // Elements are bitSize / 8 bytes wide, with arraySkip element-sized
                            // gaps between them, so 32-bit values with ArraySkip 1 start at addr,
                            // addr + 8, addr + 16.
                            int byteSize = bitSize / 8;
                            int elementAddr = addr + byteSize * (arraySkip + 1) * i;

                            string bigValue = value;
                            if(value.StartsWith("0x"))
                                bigValue = value.Substring(2);
                            
                            // With the extra leading zero, "FF" parses as 255 instead of -1.
                            bigValue = "0" + bigValue; // Avoid parsing as twos compliment
                            BigInteger number = BigInteger.Parse(bigValue, System.Globalization.NumberStyles.HexNumber);
                            bool bigEndian = false;
                            if (param.Element("Endian") != null)
                            {
                                // Endian is compared case-insensitively; any value other than
                                // "big", or a missing element, gives little-endian order.
                                string endian = (string)param.Element("Endian");
                                if (string.Compare(endian, "big", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    bigEndian = true;
                                }
                            }

                            byte[] byteArray = BigIntToByteArray(number, byteSize, bigEndian);

                            for (int i2 = 0; i2 < byteSize; ++i2)
                            {
                                memory[elementAddr + i2] = byteArray[i2];
                            }
                            ++i;
                        }
                    }
                }
                else if (type.Equals("bit"))
                {
                    // BitAddress may exceed 7; whole bytes move addr forward, so BitAddress 11
                    // starts at bit 3 of the next byte.
                    addr += bitAddr / 8;
                    bitAddr = bitAddr % 8;

                    if (arraySize > 0)
                    {
                        foreach (string value in values)
                        {
                            int tempMask = 1 << bitAddr;

                            // Only the lowest bit of each hex value is kept, so "0x3" writes a 1;
                            // successive values fill successive bits and roll into the next byte
                            // after bit 7.
                            int newValue = Convert.ToInt32(value, 16);

                            newValue <<= bitAddr;
                            newValue &= tempMask;

                            int mem = memory[addr];

                            mem &= ~tempMask;
                            mem |= newValue;

                            memory[addr] = (byte)mem;

                            bitAddr++;

                            if (bitAddr > 7)
                            {
                                bitAddr = 0;
                                ++addr;
                            }
                        }
                    }
                }
                else if (type.Equals("string"))
                {
                    // The string is written as UTF-8 starting at addr and then zero-filled up to
                    // ArraySize bytes; the fill writes nothing once the encoded bytes reach
                    // ArraySize.
                    var strBytes = System.Text.Encoding.UTF8.GetBytes(strValue);
                    for (int i = 0; i < strBytes.Length; ++i)
                    {
                        memory[addr + i] = strBytes[i];
                    }
                    for (int i = strBytes.Length; i < arraySize; ++i)
                    {
                        memory[addr + i] = 0; // Zeroise
                    }
                }
				else if (type.Equals("sixbit"))
				{
					// The packed form is always six bytes.
					byte[] sixBit = CompressSixBit(strValue);
                    for (int i = 0; i < sixBit.Length; ++i)
                    {
                        memory[addr + i] = sixBit[i];
                    }
				}
            }
            catch (Exception e)
            {
                string valuesString = values != null ? string.Join(",", values.ToArray()) : "values is null";
                SharpLogger.Log.Error("Internal error: invalid memory map of " + (string)param.Element("Name") + ", values: " + valuesString +", error: " + e.Message);
                throw new Exception("Internal error: invalid memory map of " + (string)param.Element("Name"));
            }
        }

        /// <summary>
        /// ToByteArray gives the least significant byte first. With bigEndian false that order is
        /// kept; otherwise the bytes are reversed. For 0x1234 and byteCount 2, false gives 34 12 and
        /// true gives 12 34. With bigEndian false padding goes after the copied bytes, otherwise
        /// before them, and bytes beyond byteCount are dropped.
        /// </summary>
        private static byte[] BigIntToByteArray(BigInteger bigInt, int byteCount, bool bigEndian)
        {
            byte[] byteArray = new byte[byteCount];
            // ToByteArray can add a sign byte (0x80 gives 80 00) and returns only FE for -2, so
            // negatives are padded with FF: -2 with byteCount 4 becomes FE FF FF FF little-endian
            // or FF FF FF FE big-endian.
            byte[] bigIntByteArray = bigInt.ToByteArray();
            bool isNegative = bigInt.CompareTo(BigInteger.Zero) < 0;

            if(!bigEndian) 
            {
                for (int i = 0; i < byteCount; ++i)
                {
                    if (i < bigIntByteArray.Length)
                    {
                        byteArray[i] = bigIntByteArray[i];
                    }
                    else if (isNegative) // Pad with -1 for 2's compliment negative numbers
                    {
                        byteArray[i] = 0xff;
                    }
                    else
                    {
                        byteArray[i] = 0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < byteArray.Length; i++)
                {
                    // Output index i takes source byte byteCount - 1 - i, so 0x1234 with byteCount
                    // 4 gives 00 00 12 34.
                    if (((byteArray.Length - i) - 1) < bigIntByteArray.Length)
                    {
                        byteArray[i] = bigIntByteArray[(byteArray.Length - i) - 1];
                    }
                    else if (isNegative) // Pad with -1 for 2's compliment negative numbers
                    {
                        byteArray[i] = 0xff;
                    }
                    else
                    {
                        byteArray[i] = 0;
                    }
                }
            }
            return byteArray;
        }	

		/// <summary>
		/// Packs up to eight characters into 48 bits, six bits each. The text is uppercased and
		/// padded with spaces to eight characters, and each character must lie between space and
		/// '`' (32 to 96). Space maps to 30 and every other character to its code minus 33, so '!'
		/// is 0, 'A' is 32 and '`' is 63; the first character ends up in the highest six bits.
		/// </summary>
		private static byte [] CompressSixBit(string strIn)
		{
			strIn = strIn.ToUpper();
			if (strIn.Length>8)
				throw new System.Exception("sixbit string too long in CompressSixBit");
			// pad with asciiz spaces (32)
			while(strIn.Length<8)
				strIn+=" ";
			
			BigInteger converted = new BigInteger(0);
			for (int i = 0; i < 8; ++i)
			{
				char c = strIn.ToCharArray()[i];
				if (c<32 || c>96)
					throw new System.Exception("Character out of sixbit range in CompressSixBit");

				byte value;
				if (c==32)
					value = 30;
				else
					value = (byte)(c - 33);
				
				BigInteger converted2 = new BigInteger(value);
				converted <<= 6;
				converted += converted2;
			}
			converted = BigInteger.Abs(converted);
			// ToByteArray is little-endian, so the six copied bytes hold the lowest byte first;
			// the seventh sign byte that appears when bit 47 is set gets dropped.
			byte [] ret = converted.ToByteArray();
            byte[] fixedUp = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                fixedUp[i] = ret[i];
            }
            return fixedUp;
		}

        /// <summary>
        /// Builds one character stream from all the strings, with no separator between them, and
        /// returns its CRC. A string starting with "0x" is taken as space-separated hex tokens
        /// rewritten as decimal text, so "0x0A 0x10" contributes "10 16"; any other string
        /// contributes its trimmed text. The low byte of each character goes into a 64 KB buffer.
        /// </summary>
        public static int CalcTemplateCrc(string[] valueArray)
        {
            ushort crc;
            byte[] buf = new byte[65536];
            int indx = 0;
            Int32 val;
            string cnv;
            foreach (string s in valueArray)
            {
                String str = s.Trim();
                // The prefix test and the split use the untrimmed string, so a hex string with
                // leading spaces takes the plain-text path.
                if (s.StartsWith("0x"))
                {
                    str = "";
                    foreach (string ptn in s.Split(' '))
                    {
                        val = Convert.ToInt32(ptn, 16);
                        cnv = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        str += (str.Length > 0 ? " " : "") + cnv;
                    }
                }
                foreach (char c in str)
                {
                    buf[indx++] = (byte)c;
                }
            }
            crc = CalculateCrcForTemplate(buf, 0, indx);
            return (int)crc;
        }

        /// <summary>
        /// Bitwise 16-bit CRC with polynomial 0x1021 and seed 0xFEED that takes each byte's bits
        /// least significant first. At each bit, if the incoming bit differs from the register's
        /// top bit, the register is shifted and XORed with the polynomial; otherwise it is only
        /// shifted. The loop runs from start while i &lt; len - 1, so len bounds the index rather
        /// than counting from start.
        /// </summary>
        public static ushort CalculateCrcForTemplate(byte[] buf, int start, int len)
        {
            int crcReg = 0xFEED;
            for (int i = start; i < (len - 1); ++i)
            {
                int z = (int)buf[i];
                for (int j = 0; j < 8; ++j)
                {
                    int y = z & 0x0001;
                    z >>= 1;
                    int yXorRShift = 0;
                    if (y > 0)
                    {
                        yXorRShift = 0x8000;
                        /* ex or with 0x0000 is a nop */
                    }
                    if ((yXorRShift ^ crcReg) >= 0x8000 /*hex 0x8000 = 32768*/)
                    {
                        /*polynomial defined for template is 0x1021 i.e 0001 0000 0010 0001
                        (polynomial is defined such that is a multiple of 2^16 or 65536 which is the total of crc significant bits
                        so this top bit will always be 1) rather than shifting leftby 0 each time, this is actually x 0.0001
                        so only 2 bits need evaluating each shift*/
                        crcReg = (crcReg << 1) & 0xFFFF;
                        crcReg ^= 0x1021;
                    }
                    else
                    {
                        crcReg = (crcReg << 1) & 0xFFFF;
                        /*polynomial defined is x^16+x^12+x^5+x^0 or 1 0001 0000 0010 0001 or 0x1021
                        if evaluated number is 0xxx 0xxx 0xxx 0xxx (binary), then the polynomial divides exactly, in
                        other words, no carry occurs*/
                    }
                }
            }
            return (ushort)crcReg;
        }
        #endregion

        /// <summary>
        /// Converts '$' hex notation to "0x", replacing "$0" first, so "$01 $FF $" becomes "0x1
        /// 0xFF 0x0"; the replacement applies anywhere inside a token.
        /// </summary>
        public static string FormatValueFromUnitSpec(string valueFromUnitSpec)
        {
            // First trim off excess space around values
            valueFromUnitSpec = valueFromUnitSpec.Trim();

            string[] allValues = valueFromUnitSpec.Split(' ');

            for (int i = 0; i < allValues.Length; i++)
            {
                allValues[i] = allValues[i].Replace("$0", "0x");
                allValues[i] = allValues[i].Replace("$", "0x");

                if (allValues[i].Equals("0x")) // Technically not in the original CBUS XML spec, but is actually in the examples
                    allValues[i] = "0x0";
            }

            valueFromUnitSpec = string.Join(" ", allValues);

            return valueFromUnitSpec;
        }

        /// <summary>
        /// Expresses number as intValue × 10^exponent with intValue in the signed 16-bit range. It
        /// returns true when that works without change; otherwise it drops precision step by step
        /// and returns false with the reduced value in newNumber. For example, 1234567 is trimmed
        /// to 1234560 and then 1234500, giving intValue 12345, exponent 2 and false.
        /// </summary>
        public static bool BreakNumberIntoIntegerAndExponent(double number, out double newNumber, out int intValue, out int exponent)
        {
            // return true or false depending on whether we changed the number to fit
            newNumber = number;

            // try to fit any decimal points into exponent
            if (TryBreakNumber(newNumber, out intValue, out exponent) && intValue < 32768 && intValue > -32769)
                return true;

            // we failed to fit so we need to remove a bit off the end to reduce the number of decimal points
            while (true)
            {
                string strNumber = FormatDoubleWithoutE(newNumber);

                // find position of decimal point
                int dp = strNumber.IndexOf('.');
                // if none found, remove trailing zeros
                if (dp < 0)
                {
                    double n = newNumber;
                    int power = 1;

                    // Zeroes ever more low digits until the value actually changes, so each pass
                    // removes at least one non-zero digit: 1234560 is unchanged at tens and
                    // becomes 1234500 at hundreds.
                    while (n.Equals(newNumber))
                    {
                        int mydec = (int)Math.Pow(10, power++);
                        n = (Math.Truncate(n / mydec) * mydec);
                    }

                    newNumber = n;
                    
                }
                else
                {
                    // With a fraction, the value is rounded to one decimal place fewer than it
                    // currently prints, so 3.14159 becomes 3.1416.
                    int cc = (strNumber.Length - (dp + 1));
                    newNumber = Math.Round(newNumber, cc - 1);
                }

                if (TryBreakNumber(newNumber, out intValue, out exponent) && intValue < 32768 && intValue > -32769)
                    return false;
            }

        }

        public static string FormatDoubleWithoutE(double number)
        {
            // Fixed-point format with 50 decimals avoids exponent notation; trailing zeros and
            // then a bare point are trimmed, so 2.50 prints as "2.5" and 100 as "100".
            string r = number.ToString("F50", System.Globalization.CultureInfo.InvariantCulture).TrimEnd('0');
            return r.TrimEnd('.');
        }
        /// <summary>
        /// With a fraction, the number of digits after the point gives a negative exponent, and the
        /// value is scaled up and truncated, so 2.5 gives 25 and -1. Without a fraction, the
        /// trailing zeros give the exponent, so 1200 gives 12 and 2, while zero gives 0 and 0.
        /// </summary>
        private static bool TryBreakNumber(double number, out int intValue, out int exponent)
        {
            // break the number up as an integer and an exponent
            string num = FormatDoubleWithoutE(number);// formatted without using E
            int dp = num.IndexOf('.');
            if (dp >= 0)
            {
                num = num.TrimEnd('0'); // Remove endless trailing decimal 0s
                dp = num.IndexOf('.'); 

                exponent = -(num.Length - dp - 1);
                intValue = (int)(number * Math.Pow(10, -exponent));
            }
            else
            {
                string s = num.TrimEnd('0');
                exponent = num.Length - s.Length;
                intValue = (int)(number / Math.Pow(10, exponent));
                if (intValue == 0) // Value is 0, no need to have an exponent at all
                {
                    exponent = 0;
                }
            }

            // Exponents outside the 16-bit range return false with both outputs set to zero.
            if (exponent < -32768 || exponent > 32767)
            {
                intValue = 0;
                exponent = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts a NetID "1.1" to "000000010001" = 12 characters with leading zeros
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static string FormatSerialNumber(string serialNumber)
        {
            // Exactly two dot-separated parts are required; a parse failure is logged and also
            // gives an empty string, and "12.345" gives "000000120345".
            var components = serialNumber.Split('.');

            if (components.Count() != 2) // Not supported
            {
                return string.Empty;
            }

            try
            {
                int netId = Convert.ToInt32(components[0]);
                int appId = Convert.ToInt32(components[1]);

                return string.Format("{0:D8}{1:D4}", netId, appId);
            }
            catch (Exception e)
            {
                SharpLogger.Log.LogException(e);
            }
            return string.Empty;
        }

        public enum StringType { ASCII, ASCIIEXT, UNICODE };
        /// <summary>
        /// Latin-1 with an exception fallback fails on any character above U+00FF, and any
        /// exception at all is reported as true.
        /// </summary>
        public static bool ContainsUnicodeCharacter(string input)
        {
            try
            {
                var lat1 = Encoding.GetEncoding("ISO-8859-1", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                lat1.GetBytes(input);
                return false;
            }
            catch (Exception)
            {
                return true;
            }

        }
        /// <summary>
        /// Latin-1 bytes above 127 are the characters U+0080 to U+00FF; as in
        /// ContainsUnicodeCharacter, any exception counts as true.
        /// </summary>
        public static bool ContainsExtendedAsciiCharacter(string input)
        {
            try
            {
                var lat1 = Encoding.GetEncoding("ISO-8859-1", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                var bytes = lat1.GetBytes(input);
                return bytes.Any(c => c > 127);
            }
            catch (Exception)
            {
                return true;
            }

        }

        public static StringType GetStringType(string stringToCheck)
        {
            // The Unicode test runs first because the extended test also returns true for text
            // outside Latin-1, so "é" gives ASCIIEXT and "€" gives UNICODE.
            StringType stringType = StringType.ASCII;
            if (ContainsUnicodeCharacter(stringToCheck))
            {
                stringType = StringType.UNICODE;
            }
            else if (ContainsExtendedAsciiCharacter(stringToCheck))
            {
                stringType = StringType.ASCIIEXT;
            }
            return stringType;
        }

        /// <summary>
        /// Accepts '!' through '`' (0x21 to 0x60) except '&lt;' and '&gt;': digits, uppercase
        /// letters and punctuation, but not space or lowercase letters, which is the non-space part
        /// of the range CompressSixBit accepts.
        /// </summary>
        public static bool IsCharCBusName(char ch)
        {
            return
                (ch >= '!' && ch <= '`' && !(ch == '>') && !(ch == '<'));
        }
    }
}
