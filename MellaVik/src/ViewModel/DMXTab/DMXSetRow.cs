/*
 * Holds one channel's on/off flags, one for each DMX set, as an observable list the view can bind
 * to.
 */
using System.Collections.ObjectModel;
using MVVMBase;

namespace MellaVik.ViewModel.DMXTab
{
    public class DMXSetRow : ViewModelBase
    {
        /// <summary>
        /// Sets starts with this many entries, indexed 0 to 3.
        /// </summary>
        private const int SetNum = 4;
        public ObservableCollection<bool> Sets { set; get; }

        public DMXSetRow()
        {
            Sets = new ObservableCollection<bool>();
            for (var i = 0; i < SetNum; i++)
            {
                Sets.Add(false);
            }
            Initialize();
        }

        public sealed override void Initialize()
        {
            Sets.SetAll(false);
        }
    }
}
