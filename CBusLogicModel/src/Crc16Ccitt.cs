using System.Diagnostics.CodeAnalysis;

namespace CBusLogicModel
{
    /// <summary>
    /// CRC-16 with the CCITT generator, processed most significant bit first, starting from the
    /// seed below instead of a fixed standard one.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class Crc16Ccitt
    {
        /// <summary>
        ///     GENERATOR - polynomial
        /// </summary>
        private const ushort IP_UTILITY_CCITT_GENERATOR = 0x1021;

        /// <summary>
        ///     Initiallized value
        /// </summary>
        private const ushort IP_UTILITY_INITIAL_VALUE = 0xFA50;

        //this module implements CRC calulations according to CCITT
        //used to generate Checksum from 0xfa50

        /// <summary>
        ///     Update Checksum with new data
        /// </summary>
        /// <param name="crc">checksum</param>
        /// <param name="newuint8">byte to be added</param>
        /// <returns>new checksum as ushort</returns>
        private static ushort IpUtilityUpdateCrc(ushort crc, byte newuint8)
        {
            // The new byte is folded into the high 8 bits, so each of the eight shifts below
            // pushes one of its bits out of the top.
            crc ^= (ushort) (newuint8 << 8);
            for (var c = 0; c < 8; c++)
            {
                // When the bit about to be shifted out is set, the generator is XORed in after the
                // shift.
                if ((crc & 0x8000) != 0)
                    crc = (ushort) ((ushort) (crc << 1) ^ IP_UTILITY_CCITT_GENERATOR);
                else
                    crc = (ushort) (crc << 1);
            }

            return crc;
        }

        /// <summary>
        /// make crc16 check sum
        /// </summary>
        /// <param name="buf">target data to make crc check</param>
        /// <param name="start">start point of target data</param>
        /// <param name="len">length of target data</param>
        /// <returns>crc checksum of target data</returns>
        public static ushort checkCrc16(byte[] buf, int start, int len)
        {
            int c;
            // Checksums only agree with other code that starts from this same seed.
            var crc = IP_UTILITY_INITIAL_VALUE; //0xfa50
            // With len 0 the seed is returned unchanged; a range running past the end of buf
            // throws IndexOutOfRangeException.
            for (c = start; c < start + len; c++)
                crc = IpUtilityUpdateCrc(crc, buf[c]);
            return crc;
        }
    }
}
