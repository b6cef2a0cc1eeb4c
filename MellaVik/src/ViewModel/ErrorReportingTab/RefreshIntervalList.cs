/*
 * Fixed refresh-interval choices in ascending order. ErrorRefreshTime stores each entry's index
 * plus 3, so reordering or inserting entries changes what stored values select.
 */
using System.Collections.Generic;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.ErrorReportingTab
{
    public static class RefreshIntervalList
    {
        public static readonly IEnumerable<int> List;
        static RefreshIntervalList()
        {
            List = new List<int>();
            ((List<int>)List).Add(160);
            ((List<int>)List).Add(320);
            ((List<int>)List).Add(640);
            ((List<int>)List).Add(1260);
            ((List<int>)List).Add(2520);
        }
    }
}
