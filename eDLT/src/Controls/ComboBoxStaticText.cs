/*
 * Keeps a combo box's bound Text in step with its data source in both directions. Text is pushed
 * to the source (WriteValue, then ReadValue) when the control loses focus, when Return is pressed
 * and when the selected index changes. An arrow key sets bDisableIndexChanged, which suppresses
 * exactly one index-change write. After the first index change, the control also listens to its
 * DataManager's ListChanged events and re-reads Text when an item before the selection is added,
 * changed or reset. The static bDisableListChanged turns that off for every instance at once.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;

namespace eDLT.Controls
{
    /// <summary>
    /// Combo box with editable text that writes its Text binding back to the data source.
    /// </summary>
    public class ComboBoxStaticText : ComboBox
    {
        // Disables the reading of values during drop down closing
        public bool bDisableIndexChanged = false;

        // Disables the reading of values during list change
        public static bool bDisableListChanged = false;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public ComboBoxStaticText()
        {
            // Potentially the longest string
            MaxLength = 64;

            // Set the draw mode to normal
            DrawMode = DrawMode.Normal;

            // Member name holds the action ID
            ValueMember = "Name";

            // Display the formatted text
            DisplayMember = "FormattedDisplay";

            // DropDown style lets the user type text that need not match any item; Leave and
            // Return then write that typed text to the source.
            DropDownStyle = ComboBoxStyle.DropDown;

            AutoCompleteSource = AutoCompleteSource.ListItems;
            // The list is the autocomplete source, but mode None means nothing is suggested or
            // appended while typing.
            AutoCompleteMode = AutoCompleteMode.None;

            PreviewKeyDown += new PreviewKeyDownEventHandler(ComboImageTagDLT_PreviewKeyDown);
            SelectedIndexChanged += new EventHandler(ComboImageTagDLT_SelectedIndexChanged);
            Leave += new EventHandler(ComboBoxStaticText_Leave);
            DoubleBuffered = true;
        }

        private void ComboBoxStaticText_Leave(object sender, EventArgs e)
        {
            Binding b = DataBindings["Text"];
            if (b != null)
            {
                // Update the data source      
                b.WriteValue();
                // Reading back right after writing makes the control show the value as the source
                // stored or formatted it, not only what was typed.
                b.ReadValue();
            }
        }

        /// <summary>
        /// If an arrow key causes no index change, for example at the end of the list, the flag
        /// stays set and the next index change from any cause is skipped instead.
        /// </summary>
        private void ComboImageTagDLT_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Return writes the typed text at once rather than waiting for Leave.
            if (e.KeyCode == Keys.Return)
            {

                Binding b = DataBindings["Text"];
                if (b != null)
                {
                    // Update the data source      
                    b.WriteValue();
                    b.ReadValue();
                }
            }
            else if (e.KeyCode == Keys.Left)
            {
                bDisableIndexChanged = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                bDisableIndexChanged = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                bDisableIndexChanged = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                bDisableIndexChanged = true;
            }
            else
            {
                // Close the drop down on any other key
                if (DroppedDown)
                {
                    DroppedDown = false;
                }
            }          
        }

        /// <summary>
        /// Update binding on selected index change. 
        /// </summary>
        private void ComboImageTagDLT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Removing and then adding keeps exactly one subscription however often the index
            // changes, because removing a handler that is not attached does nothing.
            if (DataManager != null)
            {                
                // Have to remove these handlers first otherwise multi + handler added
                DataManager.ListChanged -= new ListChangedEventHandler(DataManager_ListChanged);
                DataManager.ListChanged += new ListChangedEventHandler(DataManager_ListChanged);
            }
            
            if (bDisableIndexChanged == true)
            {
                // Cleared here so the flag swallows only a single index change.
                bDisableIndexChanged = false;
                return;
            }

            if (DataSource != null)
            {
                // SelectedIndex -1 means no list item is selected, as with freely typed text, so
                // nothing is written; Leave or Return covers that case.
                if (this.SelectedIndex > -1)
                {                    
                    // Update the data source      
                    Binding b = DataBindings["Text"];
                    if (b != null)
                    {
                        b.WriteValue();
                        b.ReadValue();
                    }
                }
            }
        }

        private void DataManager_ListChanged(Object sender, ListChangedEventArgs e)
        {
            if (bDisableListChanged == true)
            {                
                return;
            }

            // ListChanged may be raised off the UI thread; the handler re-posts itself with
            // BeginInvoke and returns, so the code below runs only on the UI thread.
            if (InvokeRequired)
            {
                MethodInvoker m = delegate
                {
                    this.DataManager_ListChanged(sender, e);
                };
                BeginInvoke(m);
                return;
            }

            if (this.Visible == true)
            {
                if (e.ListChangedType == ListChangedType.ItemAdded ||
                (e.ListChangedType == ListChangedType.ItemChanged) ||
                (e.ListChangedType == ListChangedType.Reset))
                {
                    // Re-reads only for changes before the selected item. With SelectedIndex 3, an
                    // item added at NewIndex 1 re-reads Text, but one at NewIndex 5 does not. A
                    // Reset normally carries NewIndex -1, which is below any selected index of 0
                    // or more, so it re-reads.
                    if (e.NewIndex < SelectedIndex || (e.OldIndex < SelectedIndex && e.OldIndex != -1))
                    {

                        Binding b = DataBindings["Text"];
                        if (b != null)
                        {
                            // This path only reads; the source is never written from here.
                            b.ReadValue();
                        }
                    }
                }
            }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
