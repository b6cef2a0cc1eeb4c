/*
 * Supplies a combo of DMX slot numbers where 0 means disabled, and each new combo starts on that
 * entry.
 */
using System.Collections.Generic;
using System.Linq;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.DMXTab
{
    #region Additional Classes

    public sealed class DMXSlotComboVM : PrimiBasicComboVM<int>
    {
        public DMXSlotComboVM() : base(DMXSlotList.List, DMXSlotMap.Map)
        {
            Initialize();
        }

        public override void Initialize()
        {
            Select(0);// select the first element ie, disabled
        }
    }

    public static class DMXSlotList
    {
        public static readonly IEnumerable<int> List;
        static DMXSlotList()
        {
            // Range(0, 513) yields the 513 values 0 through 512, so the list holds slot 0 plus 512
            // slots.
            List = Enumerable.Range(0, 513).ToList(); //< by default the range is of 513
        }
    }

    public static class DMXSlotMap
    {
        public static Dictionary<int, string> Map;
        static DMXSlotMap()
        {
            // Only 0 has a display text here.
            Map = new Dictionary<int, string> { { 0, "<DMX Disabled>" } };
        }
    }

    #endregion
}
