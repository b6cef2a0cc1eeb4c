using System.ComponentModel;
using System.Linq;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.Units.EDLT
{
    /// <summary>
    /// This class represents only the Navigation Widget (also known as the Page Widget), which has special properties. This class overrides a few of the properties in the standard
    /// EDLTWidget class.
    /// The Restore Level member is always 0, so it cannot be modified from the GUI.
    /// </summary>
    public class EDLTPageWidget : EDLTWidget
    {
        /// <summary>
        /// Unlike the base constructor, this does not call CreateData, so WidgetData stays null
        /// unless it is assigned through the property.
        /// </summary>
        public EDLTPageWidget(EDLTUnit cBusUnit, int widgetNumber, BindingList<PPAttribute> attributes)
        {
            Unit = cBusUnit;
            Attributes = attributes;
            WidgetNumber = widgetNumber;
        }

        #region Properties
        /// <summary>
        /// Always reports RemoveMe and ignores writes, so the base conversion to Blank and the data
        /// rebuild never happen for this widget.
        /// </summary>
        public override int WidgetType
        {
            get
            {
                return (int)WidgetType_Values.RemoveMe;
            }
            set
            {
            }
        }

        /// <summary>
        /// Override this member to remove the "Restore Level" type of this Navigation Widget.
        /// </summary>
        public override int RestoreLevel
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override string WidgetTypeName
        {
            get
            {
                return "Page Widget";
            }
        }
        #endregion

    }

}
