using System.Collections.Generic;
using System.Linq;
using CBusLogicModel;

namespace MellaVik.ViewModel.DiagnosticTab
{
    /// <summary>
    /// Turns a PP attribute's values into what the diagnostic tab shows: one boxed int per value.
    /// </summary>
    public class PPAttributeConverter
    {
        public static PPAttributeConverter GetIntConverter()
        {
            return new PPAttributeConverter();
        }

        /// <summary>Values are read as hex, the way the unit stores them.</summary>
        public object ConvertToUI(PPAttribute attribute)
        {
            return attribute.Values.Select(v => (object)PPListHelpUtility.PPStr2Int(v, 16)).ToList();
        }
    }
}
