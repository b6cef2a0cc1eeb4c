/*
 * Offers the sixteen DMX ramp rates in a combo, shown as "Instant" for 0 and as "<n> secs"
 * otherwise, e.g. 90 shows "90 secs".
 */
using System.Collections.Generic;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.DMXTab
{
    public class DMXRampRateComboVM : PrimiBasicComboVM<int>
    {
        // 0 decimal value correspond to Insant Ramp Rate Code
        private static class DMXRampRate
        {
            /// <summary>
            /// The combo lists the values in this order, shortest first.
            /// </summary>
            public static readonly IEnumerable<int> List = new List<int>()
            {
                0, 4, 8, 12, 20, 30, 40, 60, 90, 120, 180, 300, 420, 600, 900, 1020
            };
        }


        public DMXRampRateComboVM()
            : base(DMXRampRate.List)
        { }

        /// <summary>
        /// Matches the wording of DMXDisableOptRow.DisableDuration, so the dialog and the row show
        /// the same text.
        /// </summary>
        protected override string GetItemDispName(int data)
        {
            return (data == 0) ? 
                "Instant"
                : data + " secs";
        }
    }
}
