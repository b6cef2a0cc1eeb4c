/*
 * Three WPF binding converters that turn numbers into display values: a tick spacing from a range
 * and a tick count, a rounded percentage text that can read "N/A", and a count of seconds as
 * minutes and seconds. Every ConvertBack throws NotSupportedException, so bindings that use these
 * converters must be one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFCommonControls
{
    #region Concrete
    [ValueConversion(typeof(double), typeof(double))]
    public class GetTickFrequency : IMultiValueConverter
    {
        /// <summary>
        /// Expects the values in the order maximum, minimum, tick count, all boxed doubles; 255, 0
        /// and 5 give 51. A count of zero gives infinity, or NaN when maximum equals minimum.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var maxValue = (double)values[0];
            var minValue = (double)values[1];
            var tickIntevalNum = (double)values[2];
            return Math.Abs((maxValue - minValue) / tickIntevalNum);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(double), typeof(string))]
    public class AddPercentUnit : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToInt32 rounds halves to even, so 12.5 shows as "12%" and 13.5 as "14%".
            var value = System.Convert.ToInt32((double)(values[0]));
            bool isRelay = true;
            // With a single value the percentage is always shown; a second value of false shows
            // "N/A" instead.
            if(values.Length > 1)
                isRelay = (bool)values[1];
            return isRelay ? value + "%" : "N/A";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(double), typeof(string))]
    public class Double2MMSS : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Minutes are not folded into hours: 3725 seconds becomes 62 and 5, shown as "62:05".
            var tempValue = System.Convert.ToInt32((double)value);
            int swapValue;
            int swapShare;
            int swapRemainder;

            swapValue = tempValue;
            swapShare = swapValue / 60;
            swapRemainder = swapValue % 60;

            return (swapShare.ToString("00") + ":" + swapRemainder.ToString("00"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    #endregion
}
