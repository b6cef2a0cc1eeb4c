/*
 * Shows a group's tag name in a label beside a LevelControl, and hands level limits, silent value
 * setting and ValueChanged subscriptions to that inner control.
 */
namespace eDLT.Controls
{
  using System.ComponentModel;
  using System.Windows.Forms;

  using CBusLogicModel.CBusObjects;

  public partial class PowerRestoreLevelControl : UserControl
  {
    /// <summary>
    /// holds a reference to the group the PR defines.
    /// </summary>
    private CBusGroup group;

    public PowerRestoreLevelControl()
    {
      this.InitializeComponent();
    }

    public PowerRestoreLevelControl(CBusGroup group)
    {
      this.InitializeComponent();
      // The group must not be null, since the Group setter reads its TagName.
      this.Group = group;
    }

    [Bindable(BindableSupport.Yes, BindingDirection.OneWay)]
    public CBusGroup Group
    {
      get
      {
        return this.group;
      }

      set
      {
        this.group = value;
        // The label and the inner control are both updated from the same group, so they stay in
        // step.
        this.lblGroup.Text = this.group.TagName;
        this.lcLevel.Group = group;
      }
    }

    /// <summary>
    /// Setting this changes only the label, so the shown name can differ from Group.TagName.
    /// </summary>
    public string GroupName
    {
      get
      {
        return this.lblGroup.Text;
      }

      set
      {
        this.lblGroup.Text = value;
      }
    }

    /// <summary>
    /// DefaultValue only guides designer serialization; the real limits come from lcLevel.
    /// </summary>
    [DefaultValue(255)]
    public int MaxLevel
    {
      get
      {
        return this.lcLevel.MaxLevel;
      }

      set
      {
        this.lcLevel.MaxLevel = value;
      }
    }

    [DefaultValue(0)]
    public int MinLevel
    {
      get
      {
        return this.lcLevel.MinLevel;
      }

      set
      {
        this.lcLevel.MinLevel = value;
      }
    }

    public LevelControl Level
    {
      get
      {
        return this.lcLevel;
      }
    }

    public void SetValueWithoutChangedEvent(int newValue)
    {
      if (this.lcLevel != null)
      {
        this.lcLevel.SetValueNoChanged(newValue);
      }
    }

    /// <summary>
    /// Handlers are attached to lcLevel itself, so the sender they receive is the inner control.
    /// </summary>
    [Description("Fires when the Value property has been changed.")]
    public event ValueChangedEventHandler ValueChanged
    {
      add
      {
        this.lcLevel.ValueChanged += value;
      }

      remove
      {
        this.lcLevel.ValueChanged -= value;
      }
    }
  }
}
