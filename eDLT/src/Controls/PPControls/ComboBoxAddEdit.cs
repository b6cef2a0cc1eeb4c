namespace eDLT.Controls.PPControls
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Reflection;
  using System.Windows.Forms;

  using CBusLogicModel.ProgramableProperties;
  using CBusLogicModel.Units;
  using CBusLogicModel.Utilities;
  using SharpLogger;

  public partial class ComboBoxAddEdit : UserControl
  {
    /// <summary>
    /// Combo box bound to one programmable property of a unit, with Add and Edit buttons that act
    /// through the FrmBaseUnit found among its parents.
    /// </summary>
    private object _dataBindingObject;
    private Type _listObjectType;

    private PPAttributeDataSourceLogic _ppAttributeDataSourceLogic;
    private FrmBaseUnit frmBaseUnit = null;

    public ComboBoxAddEdit()
    {
      this.InitializeComponent();

      // Double buffering - no flickering
      this.DoubleBuffered = true;
      // This default only applies to bindings added without a mode. The SelectedValue binding
      // below passes OnValidation explicitly.
      this.comboBox.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;

      this.VisibleChanged += ComboBoxAddEdit_VisibleChanged;
      this.comboBox.DropDown += this.comboBox_DropDown;
      this.comboBox.SelectedValueChanged += this.comboBox_SelectedValueChanged;
    }

    public object DataBindingObject
    {
      get { return _dataBindingObject; }
      set
      {
        _dataBindingObject = value;

        // Set DataBindingPropertyName and DataType before this property, since both are read here.
        // Assigning null keeps the previous data source and bindings.
        if (_dataBindingObject != null)
        {
          this.SetUpDataSource();
          this.SetUpDataBindings();
        }
      }
    }

    [Category("PPAttributes")]
    public string DataBindingPropertyName { get; set; }

    [Category("PPAttributes")]
    public string DataType { get; set; }

    public bool IsValueEditable
    {
      get
      {
        try
        {
          int index = -1;

          if (this.comboBox.SelectedValue != null)
          {
            DataStore comboValue = this.comboBox.SelectedValue as DataStore;
            if (comboValue != null)
            {
              index = comboValue.ValueAsInt;
            }
            else
            {
              index = (int)this.comboBox.SelectedValue;
            }

            // Example: ValueAsInt 12 enables Edit, while 255 and negative values do not. A
            // SelectedValue that is neither a DataStore nor an int fails the cast and yields
            // false.
            if (index != 255 && index > -1)
            {
              return true;
            }
          }

          return false;
        }
        catch (Exception ex)
        {
          Log.LogException(ex);
          return false;
        }
      }
    }

    public void SetUpDataBindings()
    {
      if (this.DataBindingObject != null)
      {
        // Add a two way update
        this.comboBox.DataBindings.Clear();
        // Clearing first matters because this runs again on every list change, and adding a second
        // binding for SelectedValue would throw. OnValidation means the model is only updated when
        // the control validates, hence the explicit WriteValue calls after selections.
        this.comboBox.DataBindings.Add("SelectedValue", this._ppAttributeDataSourceLogic, "PPAttributeValue", true, DataSourceUpdateMode.OnValidation);
      }

      // Disables the whole combobox if needed
      if (this._ppAttributeDataSourceLogic != null)
        if (this._ppAttributeDataSourceLogic.DisabledValue > -1)
      {
          this.DataBindings.Clear();
          // With DataSourceUpdateMode.Never, the enabled state flows only from the model to this
          // control.
          this.DataBindings.Add(this._ppAttributeDataSourceLogic.propertyString, this._ppAttributeDataSourceLogic, "IsEnabled", true, DataSourceUpdateMode.Never);
      }
    }

    public void SetUpDataSource()
    {
      if (this.DataBindingObject != null)
      {
        // DataBindingPropertyName must be set, because GetProperty throws on a null name.
        PropertyInfo property = this.DataBindingObject.GetType().GetProperty(this.DataBindingPropertyName);

        if (property == null)
        {
          MessageBox.Show("Property Value Cannot be found");
          return;
        }

        this._ppAttributeDataSourceLogic = property.GetValue(this.DataBindingObject, null) as PPAttributeDataSourceLogic;

        if (this._ppAttributeDataSourceLogic != null)
        {
          // The data source's type must be generic. Its first type argument is the type of the
          // listed items.
          this._listObjectType = this._ppAttributeDataSourceLogic.DataSource.GetType().GetGenericArguments()[0];

          // List change events are suppressed while the combo box is attached and its members are
          // set, then switched back on at the end.
          this._ppAttributeDataSourceLogic.DataSource.RaiseListChangedEvents = false;
          this.comboBox.DataSource = this._ppAttributeDataSourceLogic.DataSource;

          this._ppAttributeDataSourceLogic.DataSource.ListChanged += this.DataSource_ListChanged;

          // Set the Display members (these are the same regardles of which BaseObject is displayed)
          this.comboBox.ValueMember = "ValueAsInt";

          if (this.DataType == "StaticText")
          {
            this.comboBox.DisplayMember = "DisplayValuePad3Name";
          }
          else
          {
            this.comboBox.DisplayMember = "FormattedDisplay";
          }

          this._ppAttributeDataSourceLogic.DataSource.RaiseListChangedEvents = true;
        }
      }
    }

    private void AddObject()
    {
      FrmBaseUnit frmUnit = this.frmBaseUnit;

      if (frmUnit != null)
      {
        if (this.DataType == "Application")
        {
          // Needed for new app
          string strAddedAddress = frmUnit._unit.Network.AddApplicationRequest(string.Empty);

          // Make sure we select the item we just added
          if (strAddedAddress != null)
          {
            int index = 0;
            foreach (DataStore item in this.comboBox.Items)
            {
              if (string.Equals(item.Value, strAddedAddress))
              {
                this.comboBox.SelectedIndex = index;

                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // position change and write-back done there are repeated here.
                BindingSource comboSource = this.comboBox.DataSource as BindingSource;

                if (comboSource != null)
                {
                  comboSource.CurrencyManager.Position = index;
                }

                // Cannot rely on the compbox bidning  - sometimes it doesn't force the write back
                // The idea here is to force the binding to update/Validate and make sure the property is updated
                Binding bindingValue = this.comboBox.DataBindings["SelectedValue"];
                if (bindingValue != null)
                {
                  // Write back using converters etc
                  bindingValue.WriteValue();
                }

                break;
              }

              index++;
            }
          }
        }
        else if (this.DataType == "Group" || this.DataType == null)
        {
          string strGroupAddedAddress = frmUnit._unit.Network.AddGroupRequest(this._ppAttributeDataSourceLogic.DataSource.ListBaseObject.AddressAsInt.ToString(), string.Empty);
          if (strGroupAddedAddress != null)
          {
            int index = 0;
            foreach (DataStore item in this.comboBox.Items)
            {
              if (string.Equals(item.Value, strGroupAddedAddress))
              {
                this.comboBox.SelectedIndex = index;

                // Hack needed here to trigger an update. Not sure why this is but sometimes the binding doesn't fire on the second edit.
                BindingSource comboSource = this.comboBox.DataSource as BindingSource;

                if (comboSource != null)
                {
                  comboSource.CurrencyManager.Position = index;
                }

                // Cannot rely on the compbox bidning  - sometimes it doesn't force the write back
                // The idea here is to force the binding to update/Validate and make sure the property is updated
                Binding bindingValue = this.comboBox.DataBindings["SelectedValue"];
                if (bindingValue != null)
                {
                  // Write back using converters etc
                  bindingValue.WriteValue();
                }

                break;
              }

              index++;
            }
          }
        }
        else if (this.DataType == "StaticText")
        {
          this.ShowStaticTextDialog();
        }
      }
    }

    /// <summary>
    /// Requires frmBaseUnit to be set; both callers check it first.
    /// </summary>
    private void ShowStaticTextDialog()
    {
      StaticTextEditorForm staticTextEditorForm = new StaticTextEditorForm();

      // List change events stay off while the dialog is open and are restored when it closes. The
      // save and a single StaticLabels notification follow.
      this.frmBaseUnit._unit.StaticLabels.RaiseListChangedEvents = false;

      staticTextEditorForm.staticTextEditor1.bindingSource1.DataSource = this.frmBaseUnit._unit;

      staticTextEditorForm.ShowDialog();

      this.frmBaseUnit._unit.StaticLabels.RaiseListChangedEvents = true;

      this.frmBaseUnit._unit.SaveStaticText(true);

      this.frmBaseUnit._unit.NotifyPropertyChanged("StaticLabels");
    }

    private void BtnAddClick(object sender, EventArgs e)
    {
      this.AddObject();
    }

    private void BtnEditClick(object sender, EventArgs e)
    {
      this.EditSelection();
    }

    private void ComboBoxAddEditLoad(object sender, EventArgs e)
    {
      Control subFormLookup = this.Parent;

      // The parent chain is walked once, at Load. If nothing matches, frmBaseUnit stays null and
      // Add and Edit do nothing.
      while (subFormLookup != null && !(subFormLookup is FrmBaseUnit))
      {
        subFormLookup = subFormLookup.Parent;
      }
      
      if (subFormLookup != null)
      {
        // Cast the type
        // cbusLogicModel type
        this.frmBaseUnit = (FrmBaseUnit)subFormLookup;
      }
    }

    private void ComboBoxAddEdit_VisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible)
      {
        this.BringToFront();
        this.btnEdit.Enabled = this.IsValueEditable;
      }
    }

    private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
    {
      this.SetUpDataBindings();
    }

    private void EditSelection()
    {
      FrmBaseUnit frmUnit = this.frmBaseUnit;

      if (frmUnit != null)
      {
        if (this.DataType == "StaticText")
        {
          this.ShowStaticTextDialog();
        }
        else
        {
          // StaticText edits the whole list and so needs no selection. Other types need a selected
          // CBusBaseObject.
          if (this.comboBox.SelectedItem != null)
          {
            var correctObject = this.comboBox.SelectedItem as CBusLogicModel.CBusObjects.BaseObjects.CBusBaseObject;

            if (correctObject != null)
            {
              if (this.DataType == "Application")
              {
                // The address is formatted with the invariant culture so the request gets plain
                // digits.
                frmUnit._unit.Network.EditApplicationRequest(correctObject.AddressAsInt.ToString(System.Globalization.CultureInfo.InvariantCulture));
              }
              else if (this.DataType == "Group" || this.DataType == null)
              {
                frmUnit._unit.Network.EditGroupRequest(this._ppAttributeDataSourceLogic.DataSource.ListBaseObject.AddressAsInt.ToString(), correctObject.AddressAsInt.ToString(System.Globalization.CultureInfo.InvariantCulture));
              }
            }
          }
        }
      }
    }

    private void comboBox_DropDown(object sender, EventArgs e)
    {
      var senderComboBox = (ComboBox)sender;
      int width = senderComboBox.DropDownWidth;
      Graphics g = senderComboBox.CreateGraphics();
      Font font = senderComboBox.Font;

      //check if there  is a scroll bar and add its width to avoid clipping
      int vertScrollBarWidth =
          (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
          ? SystemInformation.VerticalScrollBarWidth : 0;

      // Example: a longest item of 240 px plus a 17 px scroll bar gives 257. A 300 px combo box
      // keeps 300, while a 200 px one gets 257. The width starts from the current DropDownWidth,
      // so it never shrinks below that.
      int newWidth;
      // Every item must be a DataStore; any other type fails the cast.
      foreach (DataStore s in senderComboBox.Items)
      {
        newWidth = (int)g.MeasureString(s.FormattedDisplay, font).Width + vertScrollBarWidth;

        if (width < newWidth)
        {
          width = newWidth;
        }
      }

      // Make the resize at least the same width.
      if (senderComboBox.Width < width)
      {
        senderComboBox.DropDownWidth = width;
      }
      else
      {
        senderComboBox.DropDownWidth = senderComboBox.Width;
      }
    }

    private void comboBox_SelectedValueChanged(object sender, EventArgs e)
    {
      this.btnEdit.Enabled = this.IsValueEditable;
    }

    /// <summary>
    /// Raised only for selections made by the user, not for SelectedIndex set in code.
    /// </summary>
    private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
    {
      // Get the binding source for the combo box
      BindingSource comboSource = this.comboBox.DataSource as BindingSource;

      if (comboSource != null)
      {
        // Set the currencyManager to the index the forces a value push and resets other data component's selected indexes.
        comboSource.CurrencyManager.Position = this.comboBox.SelectedIndex;
      }

      // Cannot rely on the compbox bidning  - sometimes it doesn't force the write back
      // The idea here is to force the binding to update/Validate and make sure the property is updated
      // This is just a "Rubbish Work Around" - aka fixed the issue where application combo boxes don't always update for each object properly.
      // The DataCombo box doesn't push back to the model because the value isn't updated when needed. (like the group)
      if (this.comboBox.DataBindings["SelectedValue"] != null)
      {
        // Write back using converters etc
        this.comboBox.DataBindings["SelectedValue"].WriteValue();
      }
    }
  }
}
