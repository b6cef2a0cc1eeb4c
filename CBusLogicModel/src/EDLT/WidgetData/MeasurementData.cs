/*
 * Holds the settings of a measurement widget in numbered widget bytes: device and channel, display
 * precision, gain and offset as two-byte integers each with a signed power-of-ten byte,
 * static-text indexes for prefix, suffix and function status, and an icon. The composite string
 * properties are the decimal view of gain and offset. Setting one parses the text, splits it with
 * PPHelper.BreakNumberIntoIntegerAndExponent and writes the integer and exponent properties.
 * Reading one multiplies the integer by ten to the exponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using SharpLogger;

namespace CBusLogicModel.EDLT.WidgetData
{
	/// <summary>
	/// Measurement widget; gain and offset are stored as a two-byte integer with a signed
	/// power-of-ten exponent byte.
	/// </summary>
	public class MeasurementData : WidgetBaseData
	{
		public MeasurementData(EDLTWidget cBusEDLTWidget, String widgetPrefix,
			BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
		}

		public Int32 DeviceID
		{
			get { return WidgetByte(1).ValueAsInt; }
			set { WidgetByte(1).ValueAsInt = value; }
		}
		
		public Int32 Channel
		{
			get { return WidgetByte(2).ValueAsInt; }
			set { WidgetByte(2).ValueAsInt = value; }
		}

		public Int32 Precision
		{
			get { return WidgetByte(3).ValueAsInt; }
			set { WidgetByte(3).ValueAsInt = value; }
		}

		public String GainComposite
		{
			get
			{
				// Displayed value is mantissa times ten to the exponent, for example gain 15 with
				// exponent -1 shows 1.5.
				var powered = (Double) Gain*Math.Pow(10, GainExponent);
				return PPHelper.FormatDoubleWithoutE(powered);
			}
			set
			{
				try
				{
					// A malformed or null string throws here before anything is written, and the
					// catch below only logs it, so gain and exponent keep their old values.
					var gain = Double.Parse(value);
					// A zero gain is replaced by 1, since a zero multiplier would flatten every
					// reading.
					if (gain.Equals(0))
					{
						gain = 1;
					}
					int exponent;
					Int32 preExp;
					double mantissa;
					PPHelper.BreakNumberIntoIntegerAndExponent(gain, out mantissa, out preExp, out exponent);
					// Gain takes the integer part and GainExponent the power of ten, so reading
					// GainComposite later recomputes their product; both must be written for the
					// pair to agree.
					Gain = preExp;
					GainExponent = exponent;
				}
				catch (Exception ex)
				{
					Log.LogException(ex);
				}
			}
		}

		public Int32 Gain
		{
			get
			{
				// Bytes 5 and 4 are combined into one integer by the shared two-byte helper;
				// Offset uses the same helper on bytes 9 and 8.
				Int32 gain = GetIntValueFromTwoBytes(5, 4);
				// A zero gain is treated as unset and written back as 1 when read.
				if (gain == 0) // check for default value
				{
					gain = 1;
					// Because of this write-back, merely reading the gain of a blank widget
					// changes its stored bytes.
					SetIntValueToTwoBytes(5, 4, gain);
				}
				return gain;
			}
			set
			{
				// With the same substitution in the getter, a zero can never be stored through
				// Gain.
				if (value == 0)
				{
					value = 1;
				}
                SetIntValueToTwoBytes(5, 4, value);
			}
		}

		public Int32 GainExponent
		{
			// Read as signed so that negative exponents, for example -2 for hundredths, fit in a
			// single byte.
			get { return GetSignedIntFromByte(6); }
			set { SetSignedIntToByte(6, value); }
		}

		public String OffsetComposite
		{
			get
			{
				// For example, Offset 25 with OffsetExponent -1 gives 2.5.
				var powered = (Double) Offset*Math.Pow(10, OffsetExponent);
				return PPHelper.FormatDoubleWithoutE(powered);
			}
			set
			{
				try
				{
					// Unlike gain, a zero offset is kept as zero.
					var offset = Double.Parse(value);
					int exponent;
					Int32 preExp;
					double mantissa;
					PPHelper.BreakNumberIntoIntegerAndExponent(offset, out mantissa, out preExp, out exponent);
					Offset = preExp;
					OffsetExponent = exponent;
				}
				catch (Exception ex)
				{
					Log.LogException(ex);
				}
			}
		}

		public Int32 OffsetExponent
		{
			get { return GetSignedIntFromByte(7); }
			set { SetSignedIntToByte(7, value); }
		}

		public Int32 Offset
		{
			get
			{
				return GetIntValueFromTwoBytes(9,8);
			}
			set { SetIntValueToTwoBytes(9, 8,value);}
		}

		public Int32 PrefixTextIndex
		{
			get { return WidgetByte(10).ValueAsInt; }
			set { WidgetByte(10).ValueAsInt = value; }
		}

		public Int32 SuffixTextIndex
		{
			get { return WidgetByte(11).ValueAsInt; }
			set { WidgetByte(11).ValueAsInt = value; }
		}

        public Int32 FunctionStatusTextIndex
        {
            get { return WidgetByte(13).ValueAsInt; }
            set { WidgetByte(13).ValueAsInt = value; }
        }

		public String PrefixText
		{
            get
            {
                // Prefix, suffix and function texts use the same 0 to 63 range; the default 0xFF
                // shows as empty.
                if (PrefixTextIndex < 0 || PrefixTextIndex > 63)
                {
                    return "";
                }
                return ParentWidget.Unit.StaticLabels[PrefixTextIndex].Name;
            }
            set
            {
                if (value != null)
                    PrefixTextIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
		}

		public String SuffixText
		{
            get
            {
                if (SuffixTextIndex < 0 || SuffixTextIndex > 63)
                {
                    return "";
                }
                return ParentWidget.Unit.StaticLabels[SuffixTextIndex].Name;
            }
            set
            {
                if (value != null)
                    SuffixTextIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
		}

        public String FunctionStatusText
        {
            get
            {
                if (FunctionStatusTextIndex < 0 || FunctionStatusTextIndex > 63)
                {
                    return "";
                }
                return ParentWidget.Unit.StaticLabels[FunctionStatusTextIndex].Name;
            }
            set
            {
                if (value != null)
                    FunctionStatusTextIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }

        /// <summary>
        /// All three indexes are added without range checks, so the defaults 0xFF and 0x40 are
        /// reported too.
        /// </summary>
        public override HashSet<Int32> GetUsedStaticText()
        {
            var tmp = base.GetUsedStaticText();
            tmp.Add(PrefixTextIndex);
            tmp.Add(SuffixTextIndex);
            tmp.Add(FunctionStatusTextIndex);
            return tmp;
        }

        public Int32 BigIconIndex
        {
            get { return WidgetByte(12).ValueAsInt; }
            set { WidgetByte(12).ValueAsInt = value; }
        }

		public override void SetToDefault()
		{
			base.SetToDefault();
			DeviceID = 0;
			Channel = 0;
			Precision = 2;
			// Gain 1 and offset 0, each with exponent 0, make GainComposite evaluate to 1 and
			// OffsetComposite to 0, which gives an unscaled reading.
			Gain = 1;
            GainExponent = 0;
			OffsetExponent = 0;
			Offset = 0;
			// 0xFF leaves prefix and suffix empty by default.
			PrefixTextIndex = 0xFF;
			SuffixTextIndex = 0xFF;
            // 0x40 is 64, one past the 0 to 63 label range, so FunctionStatusText reads as empty
            // by default.
            FunctionStatusTextIndex = 0x40;
			BigIconIndex = 135;
		}

        public override String GetHelpContextId()
        {
            // The unit's catalog number picks between the two sets of help context IDs.
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.MeasurementWidget : EDLTHelpContextIds.MeasurementWidget;
        }
    }
}
