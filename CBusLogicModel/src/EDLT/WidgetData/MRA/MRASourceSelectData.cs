/*
 * Holds the settings of a multi-room audio source select widget, adding bytes 7 to 10 to the
 * packed status byte, icon bytes and variant byte handled by MRAData. Label and status are stored
 * as static-text indexes, turned into names through the unit's StaticLabels and back into indexes
 * through GetStaticTextIndex. The editability flags for the two absolute sources are derived from
 * FunctionVariant rather than stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.MRA;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.EDLT.WidgetData.MRA
{
	/// <summary>
	/// Source select widget; FunctionVariant decides how many absolute sources (bytes 7 and 8) can
	/// be edited.
	/// </summary>
	public class MRASourceSelectData : MRAData
	{
		public MRASourceSelectData(EDLTWidget cBusEDLTWidget, String widgetPrefix, BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
		}

		/// <summary>
		/// The source values stay in bytes 7 and 8 whatever the variant; only the Editable flags
		/// below depend on FunctionVariant, so lowering the variant leaves the old source values in
		/// place.
		/// </summary>
		public Int32 AbsoluteSource1
		{
			get { return WidgetByte(7).ValueAsInt; }
			set { WidgetByte(7).ValueAsInt = value; }
		}

		public Int32 AbsoluteSource2
		{
			get { return WidgetByte(8).ValueAsInt; }
			set { WidgetByte(8).ValueAsInt = value; }
		}

		public Boolean AbsoluteSource1Editable
		{
			// Variant 1 enables one absolute source, variant 2 or higher enables both.
			get { return FunctionVariant > 0; }
		}
		public Boolean AbsoluteSource2Editable
		{
			get { return FunctionVariant > 1; }
		}
		/// <summary>
		/// Equivalent to FunctionVariant &gt; 0, since source 2 being editable implies source 1 is;
		/// variant 0 gives false, variant 1 or 2 gives true.
		/// </summary>
		public Boolean AnyAbsoluteSourceEditable
		{
			get { return AbsoluteSource1Editable || AbsoluteSource2Editable; }
		}

		public Int32 LabelValueIndex
		{
			get { return WidgetByte(9).ValueAsInt; }
			set { WidgetByte(9).ValueAsInt = value; }
		}
		public virtual String LabelValueText
		{
            get
            {
                // Label and status text use indexes 0 to 63; 255 leaves the label empty.
                if (LabelValueIndex < 0 || LabelValueIndex > 63)
                {
                    return "";
                }
                return ParentWidget.Unit.StaticLabels[LabelValueIndex].Name;
            }
            set
            {
                // A null text is ignored and the current index is kept.
                if (value != null)
                    LabelValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
		}
		public Int32 StatusValueIndex
		{
			get { return WidgetByte(10).ValueAsInt; }
			set { WidgetByte(10).ValueAsInt = value; }
		}
		public virtual String StatusValueText
		{
            get
            {
                if (StatusValueIndex < 0 || StatusValueIndex > 63)
                {
                    return "";
                }
                return ParentWidget.Unit.StaticLabels[StatusValueIndex].Name;
            }
            set
            {
                if (value != null)
                    StatusValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
		}

		#region Overrides of MRAData

		/// <summary>
		/// Both indexes are added without range checks, so the default label index 255 also appears
		/// in the set alongside the base class's entries.
		/// </summary>
		public override HashSet<Int32> GetUsedStaticText()
		{
			var tmp = base.GetUsedStaticText();
			tmp.Add(StatusValueIndex);
			tmp.Add(LabelValueIndex);
			return tmp;
		}

		public override Int32 BigIconOnIndex
		{
			get { return base.BigIconOnIndex; }
			// Keeps both icon bytes equal whenever the on icon changes.
			set { base.BigIconOnIndex = value; BigIconOffIndex = value; }
		}

		public override void SetToDefault()
		{
			base.SetToDefault();
			FunctionVariant = 0;
			LabelValueIndex = 255;
			// The status is set by name, so the stored index is whatever GetStaticTextIndex
			// returns for "Source" on this unit.
			StatusValueText = "Source";
			// The off icon is set first, then setting the on icon writes the same value to both.
			BigIconOffIndex = 136;
			BigIconOnIndex = 136;
		}

        public override String GetHelpContextId()
        {
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.MraSourceSelectWidget : EDLTHelpContextIds.MraSourceSelectWidget;
        }

		#endregion
	}
}
