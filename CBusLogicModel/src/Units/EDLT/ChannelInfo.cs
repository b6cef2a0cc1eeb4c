/*
 * Gives read and write access to one channel's settings on a unit, using the channel index to pick
 * both the per-channel name property and the channel's slot in a shared output group list.
 */
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;

namespace CBusLogicModel.Units.EDLT
{
    class ChannelInfo
    {
        int _chanelIndex;
        CBusBaseUnit parentUnit;

        private ChannelInfo(int i, CBusBaseUnit cbusUnit)
        {
            _chanelIndex = i;
            this.parentUnit = cbusUnit;
        }       

        public string ChannelName
        {
            get
            {
                // The property name is built from the index, so channel 2 reads Channel2Name. A
                // missing property reads as an empty string.
                PPAttribute ppAttribute = parentUnit.GetPPAttribute("Channel" + _chanelIndex + "Name");

                if (ppAttribute != null)
                {
                    return ppAttribute.Value;
                }

                return "";
            }
            set
            {
                // When the property does not exist, the write is dropped without error.
                PPAttribute ppAttribute = parentUnit.GetPPAttribute("Channel" + _chanelIndex + "Name");

                if (ppAttribute != null)
                {
                    ppAttribute.Value = value;
                }
            }
        }
        public int ChannelGroup
        {
            get
            {
                // All channels share one ChannelOutputGroup property. Each channel reads its own
                // entry of Values at the channel index and parses it as an integer; a missing
                // property reads as 0.
                PPAttribute ppAttribute = parentUnit.GetPPAttribute("ChannelOutputGroup");

                if (ppAttribute != null)
                {
                    return int.Parse(ppAttribute.Values[_chanelIndex]);
                }

                return 0;
            }

            set
            {
                PPAttribute ppAttribute = parentUnit.GetPPAttribute("ChannelOutputGroup");

                if (ppAttribute != null)
                {
                    ppAttribute[_chanelIndex] = value.ToString();
                }
            }
        }
    }
}
