/*
 * A ComboBox that binds to the object in BindingDataSource in one of two modes, chosen by
 * TextEditable. In editable mode it accepts typing and binds Text to TextMember; in list mode it
 * is owner-drawn and binds SelectedValue to IndexMember. Both bindings use
 * DataSourceUpdateMode.Never, so values reach the source only through the explicit
 * WriteValue/ReadValue pairs run on Leave, Return and selection change. Changing BindingDataSource
 * or TextEditable first strips the bindings and handlers with RemoveDataSettingBindings, then
 * DataBindingMode adds back the set for the current mode, so no handler is subscribed twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CBusLogicModel.Utilities;
using SharpLogger;

namespace eDLT.Controls
{
    public partial class ComboImageTagDLT : ComboBox
    {
        public ComboImageTagDLT()
        {
            // These defaults describe a plain non-editable list; once a data source is assigned,
            // DataBindingMode overwrites the member names, style and draw mode.
            this.MaxLength = 64;
            this.DrawMode = DrawMode.Normal;
            this.ValueMember = "Name";
            this.DisplayMember = "FormattedDisplay";
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            DoubleBuffered = true;
        }

        #region DataBinding
        private object _bindingDataSource;
        public object BindingDataSource
        {
            get { return _bindingDataSource; }
            set
            {
                // Rebinding runs only on a real change of reference. Assigning null only removes
                // the old bindings and handlers and adds none.
                if (_bindingDataSource != value)
                {
                    _bindingDataSource = value;

                    RemoveDataSettingBindings();
                    if (BindingDataSource != null)
                        DataBindingMode();
                }
            }
        }
        /// <summary>
        /// Path on BindingDataSource that SelectedValue binds to in list (non-editable) mode.
        /// </summary>
        [Category("Sharp Properties")]
        public string IndexMember { get; set; }

        [Category("Sharp Properties")]
        [BindableAttribute(true, BindingDirection.TwoWay)]
        public bool TextEditable 
        {
            get { return _TextEditable; }
            set
            {
                if (value != _TextEditable)
                {
                    _TextEditable = value;
                    // Switching modes forces the control visible, which DataManager_ListChanged
                    // needs before it will refresh the text.
                    Visible = true;

                    RemoveDataSettingBindings();

                    if (BindingDataSource != null)
                    {
                        DataBindingMode();

                        if (DataManager != null)
                        {
                            // Removing before adding leaves at most one ListChanged subscription,
                            // whichever value TextEditable ends with.
                            DataManager.ListChanged -= DataManager_ListChanged;
                            if (_TextEditable)
                            {
                                DataManager.ListChanged += DataManager_ListChanged;
                            }
                        }
                    }
                }
            }
        }
        private bool _TextEditable;

        /// <summary>
        /// Path on BindingDataSource that Text binds to in editable mode.
        /// </summary>
        [Category("Sharp Properties")]
        public string TextMember { get; set; }

        public void RemoveDataSettingBindings()
        {
            Binding indexBinding = null;
            Binding textBinding = null;

            // Removing a handler that is not subscribed does nothing, so this is harmless on the
            // first call.
            SelectedIndexChanged -= ComboImageTagDLT_SelectedIndexChanged;
            PreviewKeyDown -= ComboImageTagDLT_PreviewKeyDown;
            Leave -= ComboBoxStaticText_Leave;

            // Matches are collected first and removed after the loop, because removing from
            // DataBindings while enumerating it would invalidate the enumerator.
            foreach (Binding ctl in DataBindings)
            {
                if (ctl.PropertyName == "SelectedValue")
                {
                    indexBinding = ctl;
                }

                if (ctl.PropertyName == "Text")
                {
                    textBinding = ctl;
                }
            }

            if (indexBinding != null)
            {
                DataBindings.Remove(indexBinding);
            }

            if (textBinding != null)
            {
                DataBindings.Remove(textBinding);
            }
        }


        //Figure out which bindings we need
        void DataBindingMode()
        {
            // Editable mode: DropDown style lets the user type, and Text is bound to TextMember.
            // With update mode Never, typed text is committed only by Leave, Return or a selection
            // change.
            if (TextEditable && BindingDataSource != null)
            {
                DrawMode = DrawMode.Normal;
                this.ValueMember = "Name";
                this.DisplayMember = "FormattedDisplay";
                this.DropDownStyle = ComboBoxStyle.DropDown;
                this.AutoCompleteSource = AutoCompleteSource.ListItems;
                DataBindings.Add("Text"
                                             , BindingDataSource
                                             , TextMember
                                             , true
                                             , DataSourceUpdateMode.Never);

                PreviewKeyDown += ComboImageTagDLT_PreviewKeyDown;
                Leave += ComboBoxStaticText_Leave;
                SelectedIndexChanged += ComboImageTagDLT_SelectedIndexChanged;
                DoubleBuffered = true;
                return;
            }

            // List mode: OwnerDrawFixed makes OnDrawItem paint each row, and SelectedValue follows
            // the item's ValueAsInt.
            if (BindingDataSource != null)
            {
                DrawMode = DrawMode.OwnerDrawFixed;
                this.ValueMember = "ValueAsInt";
                this.DisplayMember = "DisplayValuePad3Name";
                this.DropDownStyle = ComboBoxStyle.DropDownList;
                DataBindings.Add("SelectedValue"
                , BindingDataSource
                , IndexMember
                , true
                , DataSourceUpdateMode.Never);
                SelectedIndexChanged += ComboImageTagDLT_SelectedIndexChanged;
                DoubleBuffered = true;
            }
        }
        #endregion

        #region Support Functions
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            // A negative index is the closed box's own area, so the current Text is painted.
            if (e.Index < 0)
            {
                DrawingString = Text;
                e.Graphics.DrawString(DrawingString, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
            }
            else if (Items[e.Index].GetType() == typeof(DataStore))
            {
                DataStore item = (DataStore)Items[e.Index];
                if (item.Image != null)
                {
                    // The image sits 20 pixels in, leaving room for the number prefix. For
                    // ValueAsInt 0 the prefix reads "1 - ".
                    e.Graphics.DrawImage(item.Image, e.Bounds.Left + 20, e.Bounds.Top);
                    DrawingString = item.ValueAsInt + 1 + " - ";
                    e.Graphics.DrawString(DrawingString, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
                }
                else
                {
                    string txt = "<Default>";
                    if (item.Name != null)
                        txt = item.Name;
                    // Rows without an image show the number and the name, e.g. ValueAsInt 2 with a
                    // null Name gives "3 - <Default>".
                    DrawingString = item.ValueAsInt + 1 + " - " + txt;
                    e.Graphics.DrawString(DrawingString, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
                }
            }
            else
            {
                DrawingString = Items[e.Index].ToString();
                e.Graphics.DrawString(DrawingString, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
            }

            base.OnDrawItem(e);
        }

        /// <summary>
        /// Writes the typed text to the source, then reads it back so the box shows the value as
        /// the source stored it.
        /// </summary>
        private void ComboBoxStaticText_Leave(object sender, EventArgs e)
        {
            //This forces a W2V and V2W.
            Binding bText = DataBindings["Text"];
            if (bText != null)
            {
                bText.WriteValue();
                bText.ReadValue();
            }
        }

        void ComboImageTagDLT_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Binding bText = DataBindings["Text"];
                if (bText != null)
                {
                    bText.WriteValue();
                    bText.ReadValue();
                }
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Arrow keys set a one-shot flag so the SelectedIndexChanged they cause does not
                // commit; browsing with the arrows leaves the source unchanged.
                bDisableIndexChanged = true;
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                bDisableIndexChanged = true;
            }
            else if (DroppedDown)
            {
                // Any other key while the list is open closes it.
                DroppedDown = false;
            }
        }
        void ComboImageTagDLT_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (DataManager != null)
                {
                    // The DataManager can change when the data source changes, so the ListChanged
                    // subscription is renewed here, again remove-then-add.
                    DataManager.ListChanged -= DataManager_ListChanged;
                    if (_TextEditable)
                    {
                        DataManager.ListChanged += DataManager_ListChanged;
                    }
                }

                // The flag set by an arrow key is consumed by exactly one selection change.
                if (bDisableIndexChanged)
                {
                    bDisableIndexChanged = false;
                    return;
                }
                // Both bindings are pushed and re-read; whichever one the current mode did not add
                // returns null and is skipped.
                if (DataSource != null && SelectedIndex > -1)
                {
                    Binding text = DataBindings["Text"];
                    if (text != null)
                    {
                        text.WriteValue();
                        text.ReadValue();
                    }

                    Binding index = DataBindings["SelectedValue"];
                    if (index != null)
                    {
                        index.WriteValue();
                        index.ReadValue();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while committing are logged and swallowed, so the selection change
                // still completes.
                Log.LogException(ex);
            }

        }

        public bool bDisableIndexChanged;
        private string drawingStr;
        public string DrawingString
        {
            get { return drawingStr; }
            set { drawingStr = value; }
        }

        /// <summary>
        /// Static, so setting it silences DataManager_ListChanged in every instance of this control
        /// at once.
        /// </summary>
        public static bool bDisableListChanged = false;
        private void DataManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (!TextEditable)
            {
                return;
            }


            if (bDisableListChanged)
            {
                return;
            }

            //If we are multi-threaded back into the UI thread            
            if (InvokeRequired)
            {
                // Re-posts the same call to the UI thread asynchronously, where the checks above
                // run again.
                MethodInvoker action = delegate { DataManager_ListChanged(sender, e); };
                BeginInvoke(action);
                return;
            }

            if (this.Visible)
            {
                if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.Reset)
                {
                    // Reads the text back from the source only when the change is above the
                    // selection: NewIndex below SelectedIndex, or an OldIndex that is not -1 and
                    // is below it. With SelectedIndex 3, a change at index 1 refreshes; a change
                    // at 5 does not.
                    if (e.NewIndex < SelectedIndex || e.OldIndex < SelectedIndex && e.OldIndex != -1)
                    {
                        Binding text = DataBindings["Text"];
                        if (text != null)
                            text.ReadValue();
                    }
                }
            }
        }
        #endregion


    }//Class  

}
