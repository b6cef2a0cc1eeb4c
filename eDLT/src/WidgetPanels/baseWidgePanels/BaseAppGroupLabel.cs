/*
 * A lighting widget panel that binds application, group, label-variant and status-variant
 * selectors to the widget's StatusLabelAppGroupData and offers buttons to add or edit groups and
 * edit dynamic labels. SetUpDataSource must run to point the binding sources at the current widget
 * data; the click and commit handlers then push selections into that data. Changes to the group,
 * label type, status type or either variant combo start a worker thread, which marshals back to
 * the UI thread. There, if a dynamic label or status still shows its default variant,
 * updateGrpDynamicLabel runs. It drives the label editor programmatically while a shared progress
 * form is shown on its own thread. The per-instance keeperThreadRunning flag keeps one such pass
 * at a time per panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CBusLogicModel.Utilities;
using CustomControls;
using SharpLogger;
using eDLT.Controls;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Units;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace eDLT.WidgetPanels.baseWidgePanels
{
    public partial class BaseAppGroupLabel : BaseStatusLabel
    {
        /// <summary>
        /// Thread that shows the progress form while updateGrpDynamicLabel runs. It is static, so
        /// every panel instance shares it.
        /// </summary>
        static Thread progressThread = null;
        static Thread doTrickThread = null;
        static Thread timeoutKillerThread = null;

        /// <summary>
        /// One progress form shared by all instances. progressThreadMain shows it modally, and
        /// updateGrpDynamicLabel closes it with CloseForm.
        /// </summary>
        static SimpleProgressBar progressBar = new SimpleProgressBar();

        /// <summary>
        /// Set true by each selection handler before it starts a worker, and cleared when
        /// updateGrpDynamicLabelManager finishes its UI-thread pass or finds no handle. While it is
        /// true, further selection changes start no second worker.
        /// </summary>
        private bool keeperThreadRunning = false;
        /// <summary>
        /// Cleared when updateGrpDynamicLabel starts and set when doTrickThreadMain reaches its
        /// end.
        /// </summary>
        private static bool trickDone = false;

        /// <summary>
        /// Both constructors fix the widget type to Lighting after the designer controls exist.
        /// </summary>
        public BaseAppGroupLabel(EDLTUnit unit)
            : base(unit)
        {
            InitializeComponent();

            WidgetType = WidgetTypes.Lighting;    
        }

        public BaseAppGroupLabel()
        {
            InitializeComponent();

            WidgetType = WidgetTypes.Lighting;    
        }

        /// <summary>
        /// Rebinds the panel to the current widget data. Old bindings are stripped before
        /// base.SetUpDataSource and the rebinding below, because WinForms throws if a second
        /// binding is added for a property that is already bound.
        /// </summary>
        public override void SetUpDataSource()
        {
            Binding keeper = null;

            comboImageTagDLT1.BindingDataSource = null;
            comboImageTagDLT2.BindingDataSource = null;

            // Removes the designer's OnPropertyChanged SelectedValue binding. Further down it is
            // replaced by one bound directly to the data object with OnValidation.
            cmbGroup.DataBindings.Clear();

            // The matching binding is only remembered inside the loop and removed after it, so the
            // collection is not changed while it is being enumerated.
            foreach (Binding bind in comboImageTagDLT1.DataBindings)
            {
                if (bind.PropertyName == "SelectedValue")
                {
                    keeper = bind;
                }
            }

            if (keeper != null)
            {
                comboImageTagDLT1.DataBindings.Remove(keeper);
            }

            keeper = null;

            foreach (Binding bind in comboImageTagDLT2.DataBindings)
            {
                if (bind.PropertyName == "SelectedValue")
                {
                    keeper = bind;
                }
            }

            if (keeper != null)
            {
                comboImageTagDLT2.DataBindings.Remove(keeper);
            }

            base.SetUpDataSource();

            // Replaces the designer's type placeholder with the real widget data object. The child
            // sources for groups and variants follow from it.
            statusLabelAppGroupDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Mono drops a DataMember given while its parent source is still initializing (.NET keeps it), and
            // its combo keeps the empty list: both set again (no change on .NET).
            selectedApplicationGroupsBindingSource.DataMember = "SelectedApplicationGroups";
            selectableLabelVariantsBindingSource.DataMember = "SelectableLabelVariants";
            selectableStatusVariantsBindingSource.DataMember = "SelectableStatusVariants";
            // ListControl ignores an assignment of the same DataSource, so it is cleared first to
            // make the combo rebuild its items.
            cmbGroup.DataSource = null;
            cmbGroup.DataSource = selectedApplicationGroupsBindingSource;

            // For other widget data types, the variant combos keep a null BindingDataSource and
            // cmbGroup gets no SelectedValue binding. The handlers below check that binding for
            // null before reading or writing it.
            StatusLabelAppGroupData appGroupData = EDLTWidget.WidgetData as StatusLabelAppGroupData;
            if (appGroupData != null)
            {
                comboImageTagDLT1.BindingDataSource = appGroupData;
                comboImageTagDLT2.BindingDataSource = appGroupData;
                
                // With OnValidation the group only reaches the data when the combo validates. For
                // that reason the commit and add-group paths call WriteValue themselves.
                cmbGroup.DataBindings.Add("SelectedValue", appGroupData, "GroupAddress", true, DataSourceUpdateMode.OnValidation);
            }

            {
                // Reads back the source just assigned, and resets the selected group's tag and
                // dynamic lists so that controls bound to them reread their contents.
                StatusLabelAppGroupData appGrp = statusLabelAppGroupDataBindingSource.DataSource as StatusLabelAppGroupData;
                if (appGrp != null)
                {
                    if (appGrp.SelectedGroup.TagsDLT != null)
                    {
                        appGrp.SelectedGroup.TagsDLT.ResetBindings();
                    }
                    if (appGrp.SelectedGroup.DynamicAll != null)
                    {
                        appGrp.SelectedGroup.DynamicAll.ResetBindings();
                    }
                }
            }
        }

        /// <summary>
        /// After adding a group, the icon panel is shown and its only binding (Visible to the
        /// unit's UseBigIcon) is reread, so the binding decides the final visibility.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            AddGroup();
			pnlIcons.Visible = true;
            pnlIcons.DataBindings[0].ReadValue();
        }

        /// <summary>
        /// Asks the network to add a group to the selected application, passing the application
        /// address as a decimal string. A null reply changes nothing. Otherwise the list is
        /// searched for the item whose Value equals the reply. For example, a match on the third
        /// item gives i = 2, and the combo and the currency manager both move to position 2 before
        /// the value is written back. If no item matches, the selection stays as it was.
        /// </summary>
        private void AddGroup()
        {
            StatusLabelAppGroupData appGrp = EDLTWidget.WidgetData as StatusLabelAppGroupData;

            if (appGrp != null)
            {
                string address = _unit.Network.AddGroupRequest(appGrp.SelectedApplication.AddressAsInt.ToString(), "");

                if (address != null)
                {

                    int i = 0;
                    foreach (CBusGroup item in cmbGroup.Items)
                    {
                        if (String.Equals(item.Value, address))
                        {
                            cmbGroup.SelectedIndex = i;

                            var cmBox = (cmbGroup.DataSource as BindingSource);
                            cmBox.CurrencyManager.Position = i;

                            if (cmbGroup.DataBindings["SelectedValue"] != null)
                            {
                                cmbGroup.DataBindings["SelectedValue"].WriteValue();
                            }
                            break;
                        }
                        i++;
                    }
                }
            }

        }

        /// <summary>
        /// Sends the selected application and group addresses, as decimal strings, to the network's
        /// edit request.
        /// </summary>
        private void EditGroup()
        {
            StatusLabelAppGroupData appGrp = EDLTWidget.WidgetData as StatusLabelAppGroupData;
            if (appGrp != null)
            {
                _unit.Network.EditGroupRequest(appGrp.SelectedApplication.AddressAsInt.ToString(), appGrp.SelectedGroup.AddressAsInt.ToString());
            }
        }

        /// <summary>
        /// Handler of the group pen button, which its binding enables only when GroupIsEditable is
        /// true.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            EditGroup();
        }

        /// <summary>
        /// Handler of the dynamic-label pen button. It acts only when the label display type is
        /// Dynamic. The editor gets the zero-based LabelValueIndex plus one, so index 0 is passed
        /// as 1. Once ShowWindow returns, the editor is closed and disposed, and the group's lists
        /// are reset so the variant combo shows edited tags. Exceptions are logged, not rethrown.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                StatusLabelAppGroupData lblGrpData = statusLabelAppGroupDataBindingSource.DataSource as StatusLabelAppGroupData;
                if (lblGrpData != null)
                {
                    if (lblGrpData.LabelDisplayType == (int)ETagType.Dynamic)
                    {
                        LabelEditor.LabelsMain lblEditPopup = new LabelEditor.LabelsMain(_unit.Network, false);

                        lblEditPopup.ShowWindow(this,
                                                lblGrpData.GetSelectedApplication().AddressAsInt,
                                                lblGrpData.GroupAddress,
                                                lblGrpData.LabelValueIndex + 1, false, -1, false);
                        lblEditPopup.Close();
                        lblEditPopup.Dispose();
                        lblGrpData.SelectedGroup.TagsDLT.ResetBindings();
                        lblGrpData.SelectedGroup.DynamicAll.ResetBindings();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.LogException(ex);
            }
        }

        /// <summary>
        /// Same flow for the dynamic-status pen button, using StatusDisplayType and
        /// StatusValueIndex + 1. Exceptions are not caught in this method.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            StatusLabelAppGroupData statusData = statusLabelAppGroupDataBindingSource.DataSource as StatusLabelAppGroupData;
            if (statusData != null)
            {
                if (statusData.StatusDisplayType == (int)ETagType.Dynamic)
                {
                    LabelEditor.LabelsMain lblEditPopup = new LabelEditor.LabelsMain(_unit.Network, false);

                    lblEditPopup.ShowWindow(this,
                                            statusData.GetSelectedApplication().AddressAsInt,
                                            statusData.GroupAddress,
                                            statusData.StatusValueIndex + 1, false, -1, false);
                    lblEditPopup.Close();
                    lblEditPopup.Dispose();
                    statusData.SelectedGroup.TagsDLT.ResetBindings();
                    statusData.SelectedGroup.DynamicAll.ResetBindings();
                }
            }
        }

        /// <summary>
        /// Runs only on a user choice in cmbGroup. It moves the list's currency position to match
        /// and writes the group into the data at once, since the binding itself waits for
        /// validation.
        /// </summary>
        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var cmBox = (cmbGroup.DataSource as BindingSource);
            cmBox.CurrencyManager.Position = cmbGroup.SelectedIndex;

            if (cmbGroup.DataBindings["SelectedValue"] != null)
            {
                cmbGroup.DataBindings["SelectedValue"].WriteValue();
            }
        }

        /// <summary>
        /// Keeps primSecApplicationBindingSource's current item in step with the user's choice; the
        /// application value itself goes through its OnPropertyChanged binding.
        /// </summary>
        private void cmbApplication_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var cmBox = (cmbApplication.DataSource as BindingSource);
            cmBox.CurrencyManager.Position = cmbApplication.SelectedIndex;
        }

        /// <summary>
        /// Widens the drop-down list of cmbApplication or cmbGroup to fit the widest
        /// FormattedDisplay text, adding the scroll bar width when the items exceed
        /// MaxDropDownItems. For example, with a 200-pixel combo, a 230-pixel longest text and a
        /// 17-pixel scroll bar shown, the list becomes 247 wide. It is never narrower than the
        /// combo. Every item must be a DataStore.
        /// </summary>
        private void comboBox_DropDown(object sender, EventArgs e)
        {
            var cbx = (ComboBox)sender;
            int maxWidth = cbx.DropDownWidth;
            Graphics g = cbx.CreateGraphics();
            Font f = cbx.Font;
            int vertScrollBarWidth =
                (cbx.Items.Count > cbx.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;
            foreach (DataStore item in cbx.Items)
            {
                newWidth = (int)g.MeasureString(item.FormattedDisplay, f).Width
                    + vertScrollBarWidth;
                if (maxWidth < newWidth)
                {
                    maxWidth = newWidth;
                }
            }
            cbx.DropDownWidth = (cbx.Width < maxWidth) ? maxWidth : cbx.Width;
        }

        /// <summary>
        /// When the group list changes, the selection is reread from GroupAddress so that the combo
        /// shows the stored group again after its items are replaced.
        /// </summary>
        private void selectedApplicationGroupsBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (cmbGroup.DataBindings["SelectedValue"] != null)
            {
                cmbGroup.DataBindings["SelectedValue"].ReadValue();
            }
        }

        /// <summary>
        /// Starts at most one worker per panel; a change that arrives while a pass is running is
        /// not handled separately.
        /// </summary>
        private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!keeperThreadRunning)
            {
                keeperThreadRunning = true;
                (new Thread(new ThreadStart(() => updateGrpDynamicLabelManager()))).Start();
            }
        }

        private void cmbGroup_SelectedValueChanged(object sender, EventArgs e)
        {
        }

 
        /// <summary>
        /// The first call comes on the worker thread and re-enters itself on the UI thread through
        /// Invoke, which blocks the worker until the UI-thread pass finishes. Only that UI-thread
        /// pass reads the controls and clears the flag.
        /// </summary>
        private void updateGrpDynamicLabelManager()
        {
            // A panel without a handle (not shown yet, or disposed) gives InvokeRequired false on the worker
            // thread too: it must not read its controls from there; the pass is skipped.
            if (InvokeRequired || !IsHandleCreated)
            {
                if (!IsHandleCreated)
                    keeperThreadRunning = false;
                else if (!IsDisposed)
                {
                    try
                    {
                        Invoke(new MethodInvoker(updateGrpDynamicLabelManager));
                    }
                    catch (Exception e)
                    {
                        Log.LogException(e);
                    }
                }
                return;
            }
            else
            {

                // Only a real group item whose TagName is not "<Unused>" can trigger the update.
                var selectedGroupItem = cmbGroup.SelectedItem as CBusGroup;

                if (selectedGroupItem != null)
                {
                    if (selectedGroupItem.TagName != "<Unused>")
                    {
                        String selGroupStr = selectedGroupItem.ToString();
                        String lblComboStr = cmbLabelType.Text;
                        String statComboStr = cmbStatusType.Text;

                        String labelVariant = comboImageTagDLT1.DrawingString;
                        String statusVariant = comboImageTagDLT2.DrawingString;

                        // Fires when either the label or the status type combo reads "Dynamic
                        // Label/Icon" and its visible variant combo still draws "1 - <Default>".
                        // These are literal text comparisons, so changed display strings stop the
                        // update.
                        if ((cmbLabelType.Visible && comboImageTagDLT1.Visible && lblComboStr == "Dynamic Label/Icon" && labelVariant == "1 - <Default>") ||
                            (cmbStatusType.Visible && comboImageTagDLT2.Visible && statComboStr == "Dynamic Label/Icon" && statusVariant == "1 - <Default>"))
                        {
                            // The progress form is placed using the nearest enclosing
                            // FrmBaseUnit's location and size.
                            Control currentForm = FindParentForm(this);

                            updateGrpDynamicLabel(this,
                                                  selectedGroupItem,
                                                  statusLabelAppGroupDataBindingSource.DataSource,
                                                  _unit,
                                                  currentForm.PointToScreen(currentForm.Location), currentForm.Size);
                        }
                    }
                }
            }

            keeperThreadRunning = false;
        }


        /// <summary>
        /// Label type changes start the same guarded worker as group changes.
        /// </summary>
        private void cmbLabelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!keeperThreadRunning)
            {
                keeperThreadRunning = true;
                (new Thread(new ThreadStart(() => updateGrpDynamicLabelManager()))).Start();
            }
        }

        /// <summary>
        /// Works only for application and group addresses within 0 to 255; for example, group 256
        /// returns at once. It also stops if the network has no real-time group at that address.
        /// Otherwise it shows the progress form on its own thread and runs doTrickThreadMain on the
        /// calling thread, which is the UI thread when called from the manager. It then waits until
        /// the progress thread is alive, closes the form and joins the thread.
        /// </summary>
        public static void updateGrpDynamicLabel(Control wnd,
                                                 CBusGroup gp,
                                                 object dataSource,
                                                 EDLTUnit unit,
                                                 Point parentLocation,
                                                 Size parentSize)
        {
            if (gp == null ||
                gp.Application.AddressAsInt < 0 ||
                gp.Application.AddressAsInt > 255 ||
                gp.AddressAsInt < 0 ||
                gp.AddressAsInt > 255)
            {
                    return;
            }

            CBusGroup realTimeGroup = unit.Network.GetApplicationByAddress(gp.Application.AddressAsInt, true).GetGroupByAddress(gp.AddressAsInt, true, false);
            if (realTimeGroup == null)
            {
                return;
            }

            try
            {

                trickDone = false;

                // ShowDialog blocks its thread until CloseForm, so it needs its own thread for the
                // caller to carry on.
                progressThread = new Thread(new ThreadStart(() => progressThreadMain(parentLocation, parentSize)));
                progressThread.Start();

                try
                {
                    doTrickThreadMain(wnd,
                                      gp,
                                      dataSource,
                                      unit);
                }
                catch (System.Exception ex)
                {
                    Log.LogException(ex);
                }

                // Polls every 200 ms until the progress thread has started, then calls CloseForm
                // and Join.
                while (!progressThread.IsAlive)
                {
                    Thread.Sleep(200);
                }
                if (progressThread != null)
                {
                    progressBar.CloseForm();
                    progressThread.Join();
                    progressThread = null;
                }
            }
            catch (System.Exception e)
            {
                Log.LogException(e);
            }
        }

        static void timeoutKillerThreadMain()
        {
            Thread.Sleep(10000);
            trickDone = true;
        }

        /// <summary>
        /// For StatusLabelAppGroupData, it opens the label editor at the label variant index plus
        /// one. For PageWidgetData, it uses the primary application's attribute value, the page's
        /// dynamic group and index 1. In both cases it then raises the network's hidden
        /// dynamic-label dialog for the group, confirms the editor with ClickOk, closes and
        /// disposes it, and resets the group's lists. Other data types only set trickDone.
        /// </summary>
        static void doTrickThreadMain(Control wnd,
                                      CBusGroup gp,
                                      object dataSource,
                                      EDLTUnit unit
                                      )
        {
            StatusLabelAppGroupData grpAppData = dataSource as StatusLabelAppGroupData;
            if (grpAppData != null)
            {
                try
                {
                    LabelEditor.LabelsMain lblEditPopup = new LabelEditor.LabelsMain(unit.Network, false);

                    lblEditPopup.ShowWindow(wnd,
                                            grpAppData.GetSelectedApplication().AddressAsInt,
                                            grpAppData.GroupAddress,
                                            grpAppData.LabelValueIndex + 1, false, -1, true);


                    unit.Network.ShowDynamicLabelHiddenDialog(gp.Application.Address, gp.Address, "", "0", "1");

                    lblEditPopup.ClickOk();
                    lblEditPopup.Close();
                    lblEditPopup.Dispose();
                    grpAppData.SelectedGroup.TagsDLT.ResetBindings();
                    grpAppData.SelectedGroup.DynamicAll.ResetBindings();
                }
                catch (System.Exception e)
                {
                    Log.LogException(e);
                }
            }
            else
            {
                PageWidgetData pageData = dataSource as PageWidgetData;

                if (pageData != null)
                {
                    int appWT = unit.PrimaryApplication.PPAttributeValue;
                    int grpAdd = pageData.PageDynamicGroup;

                    LabelEditor.LabelsMain lblEditPopup = new LabelEditor.LabelsMain(unit.Network, false);

                    lblEditPopup.ShowWindow(wnd,
                                            appWT,
                                            grpAdd,
                                            1, false, -1, true);

                    unit.Network.ShowDynamicLabelHiddenDialog(gp.Application.Address, gp.Address, "", "0", "1");

                    lblEditPopup.ClickOk();
                    lblEditPopup.Close();
                    lblEditPopup.Dispose();
                    gp.TagsDLT.ResetBindings();
                    gp.DynamicAll.ResetBindings();
                }
            }

            trickDone = true;
        }


        /// <summary>
        /// Shows the shared form topmost over the parent area and blocks this thread until it is
        /// closed. Errors are logged so they do not escape the thread, since an unhandled exception
        /// on a .NET thread ends the process.
        /// </summary>
        static void progressThreadMain(Point p, Size s)
        {
            try
            {
                progressBar.TopMost = true;
                progressBar.SetLocation(p, s);
                progressBar.ShowDialog(); // Show the form
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }
        }


        /// <summary>
        /// Walks up the Parent chain, starting with the control itself, and returns the first
        /// FrmBaseUnit. It returns null once it passes the top control, whose Parent is null.
        /// </summary>
        public static Control FindParentForm(Control parent)
        {
            FrmBaseUnit par = parent as FrmBaseUnit;
            if (par != null)
            {
                return par;
            }
            else if (parent != null)
            {
                return FindParentForm(parent.Parent);
            }

            return null;
        }

        /// <summary>
        /// Label variant changes start the same guarded worker as the type and group combos.
        /// </summary>
        private void comboImageTagDLT1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!keeperThreadRunning)
            {
                keeperThreadRunning = true;
                (new Thread(new ThreadStart(() => updateGrpDynamicLabelManager()))).Start();
            }
        }

        /// <summary>
        /// Status variant changes start the same guarded worker.
        /// </summary>
        private void comboImageTagDLT2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!keeperThreadRunning)
            {
                keeperThreadRunning = true;
                (new Thread(new ThreadStart(() => updateGrpDynamicLabelManager()))).Start();
            }
        }

        /// <summary>
        /// Status type changes start the same guarded worker.
        /// </summary>
        private void cmbStatusType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!keeperThreadRunning)
            {
                keeperThreadRunning = true;
                (new Thread(new ThreadStart(() => updateGrpDynamicLabelManager()))).Start();
            }
        }


    }
}
