/*
 * Builds a static list of device IDs from 0 through MaxLevel inclusive, and offers it in a combo
 * whose default is the last and highest ID.
 */
using System.Collections.Generic;
using System.Linq;
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.ErrorReportingTab
{
    public static class DeviceIDList
    {
        public static IEnumerable<int> List;
        static DeviceIDList()
        {
            List = new List<int>();
            for (var i = 0; i <= PelreNexConst.GetInstance().MaxLevel; i++)
            {
                ((List<int>)List).Add(i);
            }
        }
    }

    public class DeviceIDComboVM : PrimiBasicComboVM<int>
    {
        public DeviceIDComboVM()
            : base(DeviceIDList.List, null)
        {
        }

        public override void Initialize()
        {
            // With MaxLevel 3 the list is 0 to 3, so the item for 3 is selected.
            Select(DataList.LastOrDefault());
        }
    }
}
