/*
 * Pins down the parameter-list helpers and PPHelper routines that unit load, save and templates
 * use, none of which need a gateway. Each test builds small inputs in place and checks the exact
 * text, bytes or checksum that comes back, so a change to hex formatting, bit packing or byte
 * order fails here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using CBusLogicModel;
using Xunit;

namespace Tests
{
    /// <summary>The rules unit load, save and templates rest on, that need no gateway.</summary>
    public class ModelRulesTests
    {
        private static List<PPAttribute> Params(string name, string value)
        {
            return new List<PPAttribute> { new PPAttribute { Name = name, Value = value } };
        }

        [Fact]
        public void HexValuesReadAndWriteByName()
        {
            // Hex tokens are space separated and lowercase digits are accepted: 0x1a reads as 26
            // and 0x5 as 5.
            var pps = Params("GroupAddress", "0x1a 0x5");
            var values = new List<int>();
            Assert.True(pps.GetHexIntValue("GroupAddress", ref values));
            Assert.Equal(new[] { 26, 5 }, values);

            // Writing formats each value as 0x plus uppercase hex without leading zeros, so 10 and
            // 255 become 0xA and 0xFF, and the single-value reader then returns only the first
            // token.
            pps.SetIntHexValue("GroupAddress", new[] { 10, 255 });
            Assert.Equal("0xA 0xFF", pps.GetSingleStrValue("GroupAddress"));
            int first = 0;
            Assert.True(pps.GetSingleHexIntValue("GroupAddress", ref first));
            Assert.Equal(10, first);
        }

        [Fact]
        public void UnknownParameterReadsNothingAndWritesNothing()
        {
            // A name not in the list fails the lookup, reads as empty text, and a write to it adds
            // no entry, as the check on the names shows.
            var pps = Params("A", "0x1");
            var values = new List<int> { 7 };
            Assert.False(pps.GetHexIntValue("B", ref values));
            Assert.Equal("", pps.GetSingleStrValue("B"));
            pps.SetSingleHexValue("B", 3);
            Assert.Equal(new[] { "A" }, pps.Select(p => p.Name));
        }

        [Fact]
        public void SingleTextValueReplacesTheWholeName()
        {
            // The text setter stores the value as one string, even though the old value holds a
            // space that the hex readers treat as a separator.
            var pps = Params("Channel3Name", "Living Room");
            pps.SetSingleStrValue("Channel3Name", "Lounge");
            Assert.Equal("Lounge", pps.GetSingleStrValue("Channel3Name"));
        }

        [Fact]
        public void UnitSpecDefaultsBecomeHexTokens()
        {
            // Each $ becomes a 0x token with leading zeros and outer spaces dropped, and a bare $
            // yields 0x0.
            Assert.Equal("0xA 0xFF 0x0", PPHelper.FormatValueFromUnitSpec(" $0A $FF $ "));
            Assert.Equal("0x10", PPHelper.FormatValueFromUnitSpec("$10"));
        }

        /// <summary>
        /// Builds the XML description of one parameter; the extra pairs add child elements such as
        /// BitSize, BitAddress, ArraySize or Endian.
        /// </summary>
        private static XElement Param(string address, string type, params (string, string)[] extra)
        {
            var p = new XElement("Param", new XElement("Name", "P"), new XElement("Address", address), new XElement("Type", type));
            foreach (var (name, value) in extra)
                p.Add(new XElement(name, value));
            return p;
        }

        [Fact]
        public void ParameterValuesLandInTheUnitMemoryMap()
        {
            // The map starts at address $100, so $0105 lands at index 5; the byte is preset to
            // 0xFF so the test can see which bits change.
            var memory = new byte[8];
            memory[5] = 0xFF;
            // a 4-bit field at bit 2 of $0105 keeps the other bits
            PPHelper.SetMemoryFromParamStringValue(ref memory, Param("$0105", "int", ("BitSize", "4"), ("BitAddress", "2")),
                new Collection<string> { "0x0" }, "0x0");
            // Clearing the four bits 2 to 5 of 0xFF removes mask 0x3C, leaving 0xC3.
            Assert.Equal(0xC3, memory[5]);

            // bits fill successive positions
            PPHelper.SetMemoryFromParamStringValue(ref memory, Param("$0100", "bit", ("ArraySize", "3")),
                new Collection<string> { "0x1", "0x0", "0x1" }, "");
            // Values 1, 0, 1 go to bits 0, 1 and 2 of index 0, giving 0x05.
            Assert.Equal(0x05, memory[0]);

            // a string is zero filled up to its array size
            memory[3] = 9;
            // The text Hi fills indices 1 and 2, and the third slot, preset to 9, must be
            // overwritten with zero.
            PPHelper.SetMemoryFromParamStringValue(ref memory, Param("$0101", "string", ("ArraySize", "3")),
                new Collection<string>(), "Hi");
            Assert.Equal(new byte[] { (byte)'H', (byte)'i', 0 }, new[] { memory[1], memory[2], memory[3] });

            // a 16-bit long is stored least significant byte first unless its Endian is big
            PPHelper.SetMemoryFromParamStringValue(ref memory, Param("$0106", "long", ("BitSize", "16")),
                new Collection<string> { "0x1234" }, "0x1234");
            Assert.Equal(new byte[] { 0x34, 0x12 }, new[] { memory[6], memory[7] });
            PPHelper.SetMemoryFromParamStringValue(ref memory, Param("$0106", "long", ("BitSize", "16"), ("Endian", "big")),
                new Collection<string> { "0x1234" }, "0x1234");
            Assert.Equal(new byte[] { 0x12, 0x34 }, new[] { memory[6], memory[7] });

            // addresses below $100 are not in the map
            var before = (byte[])memory.Clone();
            PPHelper.SetMemoryFromParamStringValue(ref memory, Param("$0050", "int"), new Collection<string> { "0x7" }, "0x7");
            Assert.Equal(before, memory);
        }

        [Fact]
        public void ChecksumsFollowTheirGenerators()
        {
            byte[] data = System.Text.Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0x0156, Crc16Ccitt.checkCrc16(data, 0, data.Length));
            // a template's hex entries count as their decimal text
            Assert.Equal(PPHelper.CalcTemplateCrc(new[] { "31 2" }), PPHelper.CalcTemplateCrc(new[] { "0x1F 0x2" }));
            Assert.Equal(54106, PPHelper.CalcTemplateCrc(new[] { "0x1F 0x2" }));
        }

        [Fact]
        public void SerialNumbersFormatAsTwelveDigits()
        {
            // A two-part dotted serial is padded to twelve digits, while a three-part one gives
            // empty text.
            Assert.Equal("000000010001", PPHelper.FormatSerialNumber("1.1"));
            Assert.Equal("", PPHelper.FormatSerialNumber("1.2.3"));
        }
    }
}
