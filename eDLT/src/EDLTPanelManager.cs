using System.Collections.Generic;
using CBusLogicModel.Units.EDLT;

namespace eDLT
{
    /// <summary>
    /// Knows the open unit screen of each eDLT unit, so a widget panel can reach the screen of its unit.
    /// </summary>
    public static class EDLTPanelManager
    {
        private static readonly Dictionary<EDLTUnit, FrmBaseUnit> Panels = new Dictionary<EDLTUnit, FrmBaseUnit>();

        public static void Register(EDLTUnit unit, FrmBaseUnit panel)
        {
            Panels[unit] = panel;
        }

        public static void Remove(EDLTUnit unit)
        {
            Panels.Remove(unit);
        }

        /// <summary>The screen open for <paramref name="unit"/>, or null.</summary>
        public static FrmBaseUnit GetPanel(EDLTUnit unit)
        {
            FrmBaseUnit panel;
            return Panels.TryGetValue(unit, out panel) ? panel : null;
        }
    }
}
