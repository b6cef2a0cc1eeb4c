/*
 * Holds one row of the DMX channel setup table: a channel number, a DMX slot combo and an enable
 * fade time that Initialize sets to 2.
 */
using System.Linq.Expressions;

using MVVMBase;

namespace MellaVik.ViewModel.DMXTab
{
    public class DMXChannelSetupRow : ViewModelBase
    {
        private int _enableFadeTime;

        public int ChannelNo { get; set; }

        public DMXSlotComboVM DMXSlotColl { get; set; }
        public int EnableFadeTime
        {
            get { return _enableFadeTime; }
            set
            {
                // No change event when the value is unchanged.
                if (value == _enableFadeTime)
                    return;

                _enableFadeTime = value;
                OnPropertyChanged<int>(() => EnableFadeTime);
            }
        }

        public DMXChannelSetupRow()
        {
            // Keeps a combo that is already present, otherwise creates one before Initialize uses
            // it.
            DMXSlotColl = DMXSlotColl ?? new DMXSlotComboVM();
            Initialize();
        }

        public sealed override void Initialize()
        {
            DMXSlotColl.Initialize();
            EnableFadeTime = 2;
        }
    }
}
