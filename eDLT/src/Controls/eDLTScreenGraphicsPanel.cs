/*
 * Renders a preview of one page of an EDLT unit's screen into a fixed 240×400 picture box.
 * RefreshEdltScreen builds a raw memory block from the unit's PPAttributes, writing each one at
 * the place given by the matching Param element of UnitSpec. It passes that block, with the LCD
 * colours, to the native graphics wrapper. Assigning a unit draws page 1.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CBusLogicModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Utilities;

namespace eDLT.Controls
{
    public partial class eDLTScreenGraphicsPanel : UserControl
    {
        private EDLTUnit _unit;

        public eDLTScreenGraphicsPanel()
        {
            InitializeComponent();
        }

        public EDLTUnit CBusEdltUnit
        {
            get
            {
                return _unit;
            }

            set
            {
                // Assigning null keeps the last picture on screen; only a non-null unit triggers a
                // redraw.
                _unit = value;
                if (_unit != null)
                    RefreshEdltScreen(1);
            }
        }


        /// <summary>
        /// Populates the raw memory from the unit's attributes before asking to draw
        /// the given page of this EDLT unit's screen.
        /// </summary>
        /// <param name="page"></param>
        public unsafe void RefreshEdltScreen(int page)
        {
            if (_unit == null || _unit.UnitSpec == null)
            {
                return;
            }

            byte bgcolor = 0;
            byte fgcolor = 1;


            //EDLT Track: We need to track the last WidgetType of the Unit Attributes not set to Undefined or 0xFF
            //Then all widgets after the last one should be undefined. 

            int last = _unit.Widgets.Count - 1;
//skip 5 widgets when searching for highest widget - (5 is the first widget index)
            for (; last >= 5; last--)
            {
                // Walks down from the end to the highest widget whose type is set and not Unused.
                // If none is found, the loop ends with last at 4.
                if (_unit.Widgets[last].WidgetType > 0
                    && _unit.Widgets[last].WidgetType != WidgetTypes.Unused) break;
            }
            string sNameLastWidget = "";
            // For example, with 10 widgets and 5–7 in use, widget 8's type parameter is named
            // here. If the last widget is in use, no name is set and no widget is marked.
            if (last + 1 < _unit.Widgets.Count)
            {
                sNameLastWidget = _unit.Widgets[last + 1]._widgetPrefix + "WidgetType";
            }

            byte[] memoryBlock = new byte[9216];
            foreach (PPAttribute ppa in _unit.PPAttributes)
            {
                // Attributes with no Param of the same name in UnitSpec are skipped; if several
                // match, the first is used.
                int count = _unit.UnitSpec.Descendants("Param").Where(e1 => (string)(e1.Element("Name")) == ppa.Name).Count();
                if (count <= 0) continue;
                XElement param =
                    _unit.UnitSpec.Descendants("Param")
                         .Where(e1 => (string)(e1.Element("Name")) == ppa.Name)
                         .First();

                Collection<string> strValueList = new Collection<string>(ppa.Values.ToList());
                string value = ppa.Value;

                // Only the widget just past the last used one keeps "0xFF" as its type. Any other
                // WidgetType holding "0xFF" is written as "0x0" instead.
                if (ppa.Name.Equals(sNameLastWidget))
                {
                    value = @"0xFF";
                    strValueList[0] = @"0xFF";
                }
                else if (ppa.Name.EndsWith("WidgetType") && (value == @"0xFF" || strValueList[0] == @"0xFF"))
                {
                    value = @"0x0";
                    strValueList[0] = @"0x0";
                }

                PPHelper.SetMemoryFromParamStringValue(ref memoryBlock, param, strValueList, value);


                if (ppa.Name.Equals("LCDBackground"))
                {
                    // Defaults are 0 and 1 when these attributes are absent. The cast keeps only
                    // the low byte, e.g. 257 becomes 1.
                    bgcolor = (byte)ppa.ValueAsInt;
                }

                if (ppa.Name.Equals("LCDForeground"))
                {
                    fgcolor = (byte)ppa.ValueAsInt;
                }


            }//Foreach

            // Pins the array so its address stays valid while the native call reads through the
            // pointer.
            fixed (byte* pmem = memoryBlock)
            {
                Image img = new Bitmap(CBusEDLTGraphicsDllWrapper.GetEDLTScreen((byte)page, pmem, bgcolor, fgcolor));
                pictureBoxScreen.Image = img;
            }
        }
    }
}
