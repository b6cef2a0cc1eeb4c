using System.ComponentModel;
using CBusLogicModel.CBusObjects;

namespace CBusLogicModel.EDLT
{
    /// <summary>
    /// One group in a scene, with its target level (0 to 255) and ramp rate.
    /// </summary>
    public class EDLTSceneItem : INotifyPropertyChanged
    {
        private CBusGroup _group;
        private int _level;
        private int _rampRate;
        private bool _canEdit;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EDLTSceneItem()
        {
        }

        /// <summary>
        ///Parameterised constructor
        /// </summary>
        public EDLTSceneItem(CBusGroup group, bool canEdit, int rampRate, int level)
        {
            // Fields are assigned directly, so level is not clamped here.
            _group = group;
            _canEdit = canEdit;
            _rampRate = rampRate;
            _level = level;
        }

        /// <summary>
        /// Gets or sets the CBusGroup assigned to this SceneItem.
        /// </summary>
        public CBusGroup Group
        {
            get { return _group; }
            set
            {
                _group = value;
                NotifyPropertyChanged("Group");
            }
        }

        /// <summary>
        /// Gets or sets the level this sceneitem will activae the assigne group to. Value is clamped between 0-255.
        /// </summary>
        public int Level
        {
            get { return _level; }
            set
            {
                value = value < 0 ? 0 : value;
                value = value > 255 ? 255 : value;
                _level = value;
                NotifyPropertyChanged("Level");
            }
        }

        /// <summary>
        /// Gets or sets the level as a value between 0 and 100.
        /// </summary>
        public int LevelAsPercent
        {
            // The +2 offsets integer truncation so that percent values survive a round trip. For
            // example, 50% stores 127 and reads back as 100*129/255 = 50; without the offset it
            // would read 49.
            get { return (100 * (Level + 2)/255); }
            set
            {
                // The result is truncated: 50 gives 127 and 100 gives 255. Out-of-range input such
                // as 120 (306) is clamped to 255.
                var dVal = value*255/100;
                if (dVal > 255)
                    dVal = 255;
                if (dVal < 0)
                    dVal = 0;

                Level = dVal;
            }
        }

        /// <summary>
        /// Gets or sets the ramp rate associated with this SceneItem
        /// </summary>
        public int RampRate
        {
            get { return _rampRate; }
            set
            {
                // The ramp rate is not range-checked.
                _rampRate = value;
                NotifyPropertyChanged("RampRate");
            }
        }

        /// <summary>
        ///     True if the user can edit this scene item. False if can be seen but not edited.
        /// </summary>
        public bool CanEdit
        {
            get { return _canEdit; }
            set
            {
                _canEdit = value;
                NotifyPropertyChanged("CanEdit");
            }
        }


        /// <summary>
        /// Event 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
