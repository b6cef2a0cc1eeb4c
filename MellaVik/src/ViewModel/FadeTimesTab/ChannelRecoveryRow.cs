/*
 * One grid row: a 1-based channel number and two fade-time cells, Global at index 0 and DMX at
 * index 1, both starting at 0.
 */
using System.Collections.ObjectModel;
using MVVMBase;

namespace MellaVik.ViewModel.FadeTimesTab
{
    public class ChannelRecoveryRow : ViewModelBase
    {
        public int ChannelNo { get; set; }
        public ObservableCollection<int> FadeTime { get; set; }

        /* intialize cells in the recovery fade time data grid */
        public ChannelRecoveryRow()
        {
            FadeTime = new ObservableCollection<int>();
            for (int i = 0; i < 2; i++)
            {
                FadeTime.Add(0);
            }
        }
    }
}
