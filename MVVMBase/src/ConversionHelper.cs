using System;

namespace MVVMBase
{
    /// <summary>
    /// Conversions between a raw output level (0-255) and the RMS voltage it gives on a line voltage.
    /// </summary>
    public static class ConversionHelper
    {
        public static int LevelToRMSVoltage(int lineVoltage, int level)
        {
            return (int)Math.Round(level * (double)lineVoltage / 255, MidpointRounding.AwayFromZero);
        }

        public static int RMSVoltageToLevel(int lineVoltage, int rmsVoltage)
        {
            if (lineVoltage <= 0) return 0;
            return Math.Min(255, (int)Math.Round(rmsVoltage * 255.0 / lineVoltage, MidpointRounding.AwayFromZero));
        }
    }
}
