/*
 * Pairs a TrackBar and a NumericUpDown that show one level; whichever the user moves feeds Value.
 * SetValue clamps the level and copies it into both child controls. When notifying, it also pushes
 * linked higher and lower controls apart, raises ValueChanged and PropertyChanged, and writes
 * OnPropertyChanged data bindings. The updating flag stops that copying from coming back in
 * through the child controls' own ValueChanged handlers. Linked controls form a chain in which
 * each is kept strictly above or below its neighbour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CBusLogicModel.CBusObjects;

namespace eDLT.Controls
{
    /// <summary>Carries the new level of a <see cref="LevelControl"/>.</summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }
    }

    /// <summary>
    /// A C-Bus level (0-255) as a slider with a number beside it, kept within MinLevel..MaxLevel; optionally kept
    /// below a higher or above a lower level control.
    /// </summary>
    public class LevelControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 0-255; MinLevel and MaxLevel change this slider and the number box together.
        /// </summary>
        private readonly TrackBar trackBar = new TrackBar { Minimum = 0, Maximum = 255, TickStyle = TickStyle.None, AutoSize = false, Width = 170, Height = 24, Dock = DockStyle.Left };
        private readonly NumericUpDown numeric = new NumericUpDown { Minimum = 0, Maximum = 255, Width = 50, Dock = DockStyle.Left };
        private int value;
        /// <summary>
        /// True only while SetValue writes the child controls, so their handlers do not call
        /// SetValue again.
        /// </summary>
        private bool updating;
        /// <summary>
        /// The setters link one way only; a caller wanting both directions calls
        /// SetHigherLevelControl and SetLowerLevelControl on both controls.
        /// </summary>
        private LevelControl higher;
        private LevelControl lower;

        public LevelControl()
        {
            Size = new Size(239, 24);
            // Both controls dock Left, and the later-added trackBar is laid out first, so the
            // slider sits leftmost with the number to its right.
            Controls.Add(numeric);
            Controls.Add(trackBar);
            trackBar.ValueChanged += (s, e) => { if (!updating) Value = trackBar.Value; };
            numeric.ValueChanged += (s, e) => { if (!updating) Value = (int)numeric.Value; };
        }

        public event ValueChangedEventHandler ValueChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The group whose level this is (informative).</summary>
        [Browsable(false)]
        public CBusGroup Group { get; set; }

        [DefaultValue(0)]
        public int MinLevel
        {
            get { return trackBar.Minimum; }
            // Both child controls get the same bound, so the clamp in SetValue matches what each
            // control accepts.
            set { trackBar.Minimum = value; numeric.Minimum = value; }
        }

        [DefaultValue(255)]
        public int MaxLevel
        {
            get { return trackBar.Maximum; }
            set { trackBar.Maximum = value; numeric.Maximum = value; }
        }

        [Bindable(true)]
        public int Value
        {
            get { return value; }
            set { SetValue(value, true); }
        }

        /// <summary>Shows a level without raising ValueChanged.</summary>
        public void SetValueNoChanged(int newValue)
        {
            SetValue(newValue, false);
        }

        public void SetHigherLevelControl(LevelControl control)
        {
            higher = control;
        }

        public void SetLowerLevelControl(LevelControl control)
        {
            lower = control;
        }

        private void SetValue(int newValue, bool notify)
        {
            // Example: with MinLevel 10 and MaxLevel 200, a value of 250 becomes 200 and a value
            // of 5 becomes 10.
            newValue = Math.Max(MinLevel, Math.Min(MaxLevel, newValue));
            // Skips only when both the field and the slider already hold the level, so a value
            // stored but not yet shown is still pushed to the controls.
            if (newValue == value && trackBar.Value == newValue) return;
            value = newValue;
            updating = true;
            trackBar.Value = newValue;
            numeric.Value = newValue;
            updating = false;
            if (!notify) return;
            // Example: setting 100 while higher shows 100 sets higher to 101. The neighbour's own
            // SetValue then clamps to its MaxLevel and may push further along the chain.
            if (higher != null && higher.Value <= newValue) higher.Value = newValue + 1;
            if (lower != null && lower.Value >= newValue) lower.Value = newValue - 1;
            // Raised after the neighbours are adjusted, so listeners see the chain already
            // settled.
            ValueChanged?.Invoke(this, new ValueChangedEventArgs(newValue));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
            // Mono's Binding hooks only an EventHandler "ValueChanged": OnPropertyChanged bindings are written here.
            foreach (Binding binding in DataBindings)
                if (binding.PropertyName == "Value" && binding.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged)
                    binding.WriteValue();
        }
    }
}
