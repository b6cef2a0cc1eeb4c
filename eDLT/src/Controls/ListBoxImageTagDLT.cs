namespace eDLT.Controls
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using SharpLogger;

  /// <summary>
  /// Owner-drawn list box for DataStore items. Each row shows the item's number (ValueAsInt plus
  /// one) followed by its image or its name. Any other item type is drawn with ToString.
  /// </summary>
  public class ListBoxImageTagDLT : ListBox
  {
    public bool bDisableIndexChanged;
    private object _bindingDataSource;
    private IContainer components;

    public ListBoxImageTagDLT()
    {
      // OnDrawItem below is only called when DrawMode is an owner-draw mode; otherwise the list
      // draws plain text from DisplayMember.
      this.DrawMode = DrawMode.OwnerDrawVariable;
      this.ValueMember = "Name";
      this.DisplayMember = "FormattedDisplay";
      this.DoubleBuffered = true;
    }

    public object BindingDataSource
    {
      get
      {
        return this._bindingDataSource;
      }

      set
      {
        // Assigning the same object again does nothing. A different object drops the existing
        // SelectedValue and Text bindings.
        if (this._bindingDataSource != value)
        {
          this._bindingDataSource = value;
          this.RemoveDataSettingBindings();
          return;
        }
      }
    }

    /// <summary>
    /// Gets or sets the Index of the Lighting Application (reference)
    /// </summary>
    [Category("Sharp Properties")]
    public string IndexMember { get; set; }

    /// <summary>
    /// Gets or sets the Text of the Lighting Application.
    /// </summary>
    [Category("Sharp Properties")]
    public string TextMember { get; set; }

    public void RemoveDataSettingBindings()
    {
      Binding bindingSelectedValue = null;
      Binding bindingText = null;

      // Removing a handler that is not attached does nothing, so repeated calls raise no error.
      this.SelectedIndexChanged -= this.ComboImageTagDLT_SelectedIndexChanged;
      this.Leave -= this.ComboBoxStaticText_Leave;

      // Both bindings are collected first and removed after the loop, because removing from
      // DataBindings while enumerating it would invalidate the enumerator.
      foreach (Binding binding in this.DataBindings)
      {
        if (binding.PropertyName == "SelectedValue")
        {
          bindingSelectedValue = binding;
        }

        if (binding.PropertyName == "Text")
        {
          bindingText = binding;
        }
      }

      if (bindingSelectedValue != null)
      {
        this.DataBindings.Remove(bindingSelectedValue);
      }

      if (bindingText != null)
      {
        this.DataBindings.Remove(bindingText);
      }
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // Nothing is drawn for out-of-range indexes.
      if ((e.Index > (this.Items.Count - 1)) || e.Index < 0)
      {
        return;
      }

      e.DrawBackground();
      e.DrawFocusRectangle();

      if (Items[e.Index].GetType() == typeof(CBusLogicModel.Utilities.DataStore))
      {
        CBusLogicModel.Utilities.DataStore item = (CBusLogicModel.Utilities.DataStore)Items[e.Index];

        if (item.Image != null)
        {
          // The image is drawn 20 px right of the left edge, and the number is drawn at the edge
          // itself. ValueAsInt 0 shows as "1 - ".
          e.Graphics.DrawImage(item.Image, e.Bounds.Left + 20, e.Bounds.Top);
          e.Graphics.DrawString(item.ValueAsInt + 1 + " - ", e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
        }
        else
        {
          // An item with no image and no name shows as, for example, "3 - <Default>" when
          // ValueAsInt is 2.
          string text = "<Default>";
          if (item.Name != null)
          {
            text = item.Name;
          }

          e.Graphics.DrawString(item.ValueAsInt + 1 + " - " + text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
        }
      }
      else
      {
        e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
      }

      base.OnDrawItem(e);
    }

    private void ComboBoxStaticText_Leave(object sender, EventArgs e)
    {
      Binding binding = this.DataBindings["Text"];

      if (binding != null)
      {
        // Leave event don't spawn if validation error exists 
        // Read and write if valid
        binding.WriteValue();
        binding.ReadValue();
      }
    }

    /// <summary>
    /// For the images attached to the cbusApp
    /// To be able to show the image depending on the bound index
    /// </summary>
    /// <param name="sender">Binding Sender</param>
    /// <param name="e">arguments</param>
    private void ComboImageTagDLT_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Prevent issues with images not being displayed in the Application Combo Box -> Setting the index for this component will update a lot of places for a
        // "2" value, therefore possibly changing in the other places.
        if (this.DataManager != null)
        {
          this.DataManager.ListChanged -= this.DataManager_ListChanged;
        }

        // Do not push anything to the model if disableIndexChanged is on.
        // This is set to "true" when the selectionIndex is set by an updated to the missing Index
        if (this.bDisableIndexChanged)
        {
          // The flag is one-shot. The first selection change after it is set is skipped and clears
          // it, so the next change writes to the model again.
          this.bDisableIndexChanged = false;
          return; // do nothing
        }

        // if there's a data source attached and a valid option selected
        if (this.DataSource != null && this.SelectedIndex > -1)
        {
          Binding bindingName = this.DataBindings["Text"];

            if (bindingName != null)
            {
              // Leave event don't spawn if validation error exists 
              // Read and write if valid
              bindingName.WriteValue();
              bindingName.ReadValue();
            }

            Binding bindingValue = this.DataBindings["SelectedValue"];

            if (bindingValue != null)
            {
              // Leave event don't spawn if validation error exists 
              // Read and write if valid
              bindingValue.WriteValue();
              bindingValue.ReadValue();
            }
        }
      }
      catch (Exception ex) 
      {
        // Errors while writing back are logged and swallowed, so a failed conversion does not
        // escape the event handler.
        Log.LogException(ex);
      }
    }

    /// <summary>
    /// Additions and alterations will not alter the SelectedIndex property when an item is added in to control
    /// which then causes the images not to be disoplayed properly.
    /// </summary>
    /// <param name="sender">control sender</param>
    /// <param name="e">control parameters</param>
    private void DataManager_ListChanged(object sender, ListChangedEventArgs e)
    {
      // List changes may arrive on another thread. BeginInvoke re-runs this handler on the UI
      // thread without waiting for it.
      if (this.InvokeRequired)
      {
        MethodInvoker delegateListBoxRemove = () => this.DataManager_ListChanged(sender, e);

        this.BeginInvoke(delegateListBoxRemove);

        return;
      }

      if (this.Visible)
      {
        if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.Reset)
        {
          // Text is re-read only when the changed row, or its old position, lies before the
          // selected index. An OldIndex of -1 means there is no old position.
          if (e.NewIndex < this.SelectedIndex || (e.OldIndex < this.SelectedIndex && e.OldIndex != -1))
          {
            Binding binding = this.DataBindings["Text"];
            if (binding != null)
            {
              binding.ReadValue();
            }
          }
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
  }
}
