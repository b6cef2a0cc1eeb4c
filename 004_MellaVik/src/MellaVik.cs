using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using System.Xml.Schema;
using System.Xml.Serialization;
using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.RecoveryTab;
using MellaVik.ViewModel.ScenesTab;
using CBusLogicModel.Units.ArcDimmer;
using HydraCommon;
using Microsoft.Win32;

namespace MellaVik
{
	public class ErrorReportingTab : UserControl, IComponentConnector
	{
		internal StackPanel stackPanel1;

		internal DockPanel dockPanel1;

		internal StackPanel StackPane2;

		internal CheckBox checkBox1;

		internal CheckBox checkBox2;

		internal DockPanel dockPanel4;

		internal Label label1;

		internal WPFCommonControls.ComboSimple comboBox1;

		internal DockPanel dockPanel5;

		internal GroupBox GroupBox1;

		internal Label label2;

		internal WPFCommonControls.ComboSimple comboBox2;

		internal DockPanel dockPanel2;

		internal GroupBox groupBox2;

		internal DockPanel dockPanel6;

		internal Grid grid1;

		internal Grid grid2;

		internal Label label3;

		internal StackPanel dockPanel7;

		internal TextBlock textBlock1;

		internal TextBlock textBlock2;

		internal TextBlock textBlock3;

		internal DockPanel dockPanel3;

		internal GroupBox groupBox3;

		internal Grid grid3;

		internal Label label5;

		internal Label label6;

		internal Label label7;

		internal Label label8;

		private bool _contentLoaded;

		public ErrorReportingTab()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/errorreportingtab.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.stackPanel1 = (StackPanel)target;
				break;
			case 2:
				this.dockPanel1 = (DockPanel)target;
				break;
			case 3:
				this.StackPane2 = (StackPanel)target;
				break;
			case 4:
				this.checkBox1 = (CheckBox)target;
				break;
			case 5:
				this.checkBox2 = (CheckBox)target;
				break;
			case 6:
				this.dockPanel4 = (DockPanel)target;
				break;
			case 7:
				this.label1 = (Label)target;
				break;
			case 8:
				this.comboBox1 = (WPFCommonControls.ComboSimple)target;
				break;
			case 9:
				this.dockPanel5 = (DockPanel)target;
				break;
			case 10:
				this.GroupBox1 = (GroupBox)target;
				break;
			case 11:
				this.label2 = (Label)target;
				break;
			case 12:
				this.comboBox2 = (WPFCommonControls.ComboSimple)target;
				break;
			case 13:
				this.dockPanel2 = (DockPanel)target;
				break;
			case 14:
				this.groupBox2 = (GroupBox)target;
				break;
			case 15:
				this.dockPanel6 = (DockPanel)target;
				break;
			case 16:
				this.grid1 = (Grid)target;
				break;
			case 17:
				this.grid2 = (Grid)target;
				break;
			case 18:
				this.label3 = (Label)target;
				break;
			case 19:
				this.dockPanel7 = (StackPanel)target;
				break;
			case 20:
				this.textBlock1 = (TextBlock)target;
				break;
			case 21:
				this.textBlock2 = (TextBlock)target;
				break;
			case 22:
				this.textBlock3 = (TextBlock)target;
				break;
			case 23:
				this.dockPanel3 = (DockPanel)target;
				break;
			case 24:
				this.groupBox3 = (GroupBox)target;
				break;
			case 25:
				this.grid3 = (Grid)target;
				break;
			case 26:
				this.label5 = (Label)target;
				break;
			case 27:
				this.label6 = (Label)target;
				break;
			case 28:
				this.label7 = (Label)target;
				break;
			case 29:
				this.label8 = (Label)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
	public class GlobalTab : UserControl, IComponentConnector
	{
		internal GroupBox groupBox1;

		internal StackPanel stackPanel1;

		internal CheckBox checkBox1;

		internal CheckBox checkBox2;

		internal CheckBox checkBox3;

		internal CheckBox checkBox4;

		internal GroupBox groupBox2;

		internal StackPanel stackPanel2;

		internal CheckBox checkBox5;

		internal RadioButton radioButton1;

		internal RadioButton radioButton2;

		internal DockPanel dockPanel1;

		internal Label label1;

		internal Label label2;

		internal Button button1;

		private bool _contentLoaded;

		public GlobalTab()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/globaltab.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.groupBox1 = (GroupBox)target;
				break;
			case 2:
				this.stackPanel1 = (StackPanel)target;
				break;
			case 3:
				this.checkBox1 = (CheckBox)target;
				break;
			case 4:
				this.checkBox2 = (CheckBox)target;
				break;
			case 5:
				this.checkBox3 = (CheckBox)target;
				break;
			case 6:
				this.checkBox4 = (CheckBox)target;
				break;
			case 7:
				this.groupBox2 = (GroupBox)target;
				break;
			case 8:
				this.stackPanel2 = (StackPanel)target;
				break;
			case 9:
				this.checkBox5 = (CheckBox)target;
				break;
			case 10:
				this.radioButton1 = (RadioButton)target;
				break;
			case 11:
				this.radioButton2 = (RadioButton)target;
				break;
			case 12:
				this.dockPanel1 = (DockPanel)target;
				break;
			case 13:
				this.label1 = (Label)target;
				break;
			case 14:
				this.label2 = (Label)target;
				break;
			case 15:
				this.button1 = (Button)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
	public class LogicTab : UserControl, IComponentConnector
	{
		internal CheckBox ChannelsRow1AllCheckbox;

		internal CheckBox ChannelsRow1Checkbox1;

		internal CheckBox ChannelsRow1Checkbox2;

		internal CheckBox ChannelsRow1Checkbox3;

		internal CheckBox ChannelsRow1Checkbox4;

		internal CheckBox ChannelsRow1Checkbox5;

		internal CheckBox ChannelsRow1Checkbox6;

		internal CheckBox ChannelsRow1Checkbox7;

		internal CheckBox ChannelsRow1Checkbox8;

		internal CheckBox ChannelsRow1Checkbox9;

		internal CheckBox ChannelsRow1Checkbox10;

		internal CheckBox ChannelsRow1Checkbox11;

		internal CheckBox ChannelsRow1Checkbox12;

		private bool _contentLoaded;

		public LogicTab()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/logictab.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.ChannelsRow1AllCheckbox = (CheckBox)target;
				break;
			case 2:
				this.ChannelsRow1Checkbox1 = (CheckBox)target;
				break;
			case 3:
				this.ChannelsRow1Checkbox2 = (CheckBox)target;
				break;
			case 4:
				this.ChannelsRow1Checkbox3 = (CheckBox)target;
				break;
			case 5:
				this.ChannelsRow1Checkbox4 = (CheckBox)target;
				break;
			case 6:
				this.ChannelsRow1Checkbox5 = (CheckBox)target;
				break;
			case 7:
				this.ChannelsRow1Checkbox6 = (CheckBox)target;
				break;
			case 8:
				this.ChannelsRow1Checkbox7 = (CheckBox)target;
				break;
			case 9:
				this.ChannelsRow1Checkbox8 = (CheckBox)target;
				break;
			case 10:
				this.ChannelsRow1Checkbox9 = (CheckBox)target;
				break;
			case 11:
				this.ChannelsRow1Checkbox10 = (CheckBox)target;
				break;
			case 12:
				this.ChannelsRow1Checkbox11 = (CheckBox)target;
				break;
			case 13:
				this.ChannelsRow1Checkbox12 = (CheckBox)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
}
namespace MellaVik.Mapping
{
	public class ScenesTabMapperLoader : DataMapper
	{
		public ScenesTabMapperLoader(string key, PelreNexConf conf)
			: base(key, conf)
		{
		}

		public override void FromModel()
		{
			ArcDimmerUnitController controller = Dict[PelreNexGlobalName.GetInstance().Controller] as ArcDimmerUnitController;
			IntPtr delphiWindHandler = controller?.DelphiWindHandler ?? IntPtr.Zero;
			PelreNexConf pelreNexConf = (Dict[PelreNexGlobalName.GetInstance().PelreNexConf] as PelreNexConf) ?? PelreNex12Conf.Ins();
			ScenesTabVM scenesTabVM = (Dict.ContainsKey(VMKey) ? ((ScenesTabVM)Dict[VMKey]) : new ScenesTabVM(pelreNexConf, Unit, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as ICBusNetworkGlobalDelphiFunctions, delphiWindHandler, (Dict[PelreNexGlobalName.GetInstance().ChannelsTab] as ChannelsTabVM).ChannelGroupAddrMap));
			scenesTabVM.Model2VM();
			Dict[VMKey] = scenesTabVM;
		}

		public override void ToModel()
		{
			if (Dict.ContainsKey(VMKey))
			{
				if (Dict[VMKey] is ScenesTabVM scenesTabVM)
				{
					scenesTabVM.VM2Model();
				}
			}
		}
	}

	public class RecoveryTabMapperLoader : DataMapper
	{
		public RecoveryTabMapperLoader(string key, PelreNexConf conf)
			: base(key, conf)
		{
		}

		public override void FromModel()
		{
			RecoveryTabVM recoveryTabVM = (Dict.ContainsKey(VMKey) ? ((RecoveryTabVM)Dict[VMKey]) : new RecoveryTabVM(Conf, Unit));
			recoveryTabVM.Model2VM();
			Dict[VMKey] = recoveryTabVM;
		}

		public override void ToModel()
		{
			if (Dict[PelreNexGlobalName.GetInstance().RecoveryTab] is RecoveryTabVM recoveryTabVM)
			{
				recoveryTabVM.VM2Model();
			}
		}
	}
}

namespace MellaVik
{
	public class DMXChannelOptionsDialog : Window, IComponentConnector
	{
		internal Button okButton;

		internal Button cancelButton;

		internal RadioButton ChannelOnDMXRB;

		internal Xceed.Wpf.Toolkit.IntegerUpDown DMXFadeTimeSpin;

		internal RadioButton DMXOnDMXDB;

		private bool _contentLoaded;

		public DMXChannelOptionsDialog()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/dmxchanneloptionsdialog.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.okButton = (Button)target;
				break;
			case 2:
				this.cancelButton = (Button)target;
				break;
			case 3:
				this.ChannelOnDMXRB = (RadioButton)target;
				break;
			case 4:
				this.DMXFadeTimeSpin = (Xceed.Wpf.Toolkit.IntegerUpDown)target;
				break;
			case 5:
				this.DMXOnDMXDB = (RadioButton)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
	public class DiagnosticTab : UserControl, IComponentConnector
	{
		internal DataGrid DiagnosticLogGrid;

		internal WPFCommonControls.AnimatedLoadingGIFControl UpdateLogDataGIF;

		internal Button UpdateLogDataButton;

		internal WPFCommonControls.AnimatedLoadingGIFControl ClearLogDataGIF;

		internal Button ClearLogDataButton;

		private bool _contentLoaded;

		public DiagnosticTab()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/diagnostictab.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.DiagnosticLogGrid = (DataGrid)target;
				break;
			case 2:
				this.UpdateLogDataGIF = (WPFCommonControls.AnimatedLoadingGIFControl)target;
				break;
			case 3:
				this.UpdateLogDataButton = (Button)target;
				break;
			case 4:
				this.ClearLogDataGIF = (WPFCommonControls.AnimatedLoadingGIFControl)target;
				break;
			case 5:
				this.ClearLogDataButton = (Button)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
	public class DimmingCurveDialog : Window, IComponentConnector, IStyleConnector
	{
		internal Button okButton;

		internal Button cancelButton;

		internal Button helpButton;

		internal DataGrid ListOfPoints;

		internal WPFCommonControls.DimmingChart DChart;

		private bool _contentLoaded;

		public ICBusNetworkGlobalDelphiFunctions DelphiInterface
		{
			get;
			set;
		}

		public DimmingCurveDialog()
		{
			this.InitializeComponent();
		}

		private void SelectPoint(object sender, RoutedEventArgs e)
		{
			this.ListOfPoints.UnselectAll();
			if (!(sender is Xceed.Wpf.Toolkit.IntegerUpDown integerUpDown))
			{
				return;
			}
			int? value = integerUpDown.Value;
			if (!value.HasValue)
			{
				return;
			}
			int value2 = integerUpDown.Value.Value;
			if (integerUpDown.Name.Equals("XIUD"))
			{
				this.DChart.SetPointSelected(value2, -1);
			}
			else
			{
				this.DChart.SetPointSelected(-1, value2);
			}
		}

		private void ListOfPoints_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.ListOfPoints.UnselectAll();
		}

		private void DChart_OnPointSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			this.ListOfPoints.UnselectAll();
			KeyValuePair<int, int> keyValuePair = (KeyValuePair<int, int>)e.NewValue;
			foreach (object item in this.ListOfPoints.Items)
			{
				DataGridRow dataGridRow = this.ListOfPoints.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
				if (dataGridRow == null || !(dataGridRow.Item is WPFCommonControls.IDimmingPoint dimmingPoint) || dimmingPoint.X != keyValuePair.Key || dimmingPoint.Y != keyValuePair.Value)
				{
					continue;
				}
				DataGridCellsPresenter visualChild = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
				if (visualChild == null)
				{
					this.ListOfPoints.ScrollIntoView(dataGridRow, this.ListOfPoints.Columns[0]);
					visualChild = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
				}
				Xceed.Wpf.Toolkit.IntegerUpDown visualChild2 = GetVisualChild<Xceed.Wpf.Toolkit.IntegerUpDown>((DataGridCell)visualChild.ItemContainerGenerator.ContainerFromIndex(1));
				if (visualChild2 != null)
				{
					visualChild2.Focus();
				}
			}
		}

		private static T GetVisualChild<T>(Visual parent) where T : Visual
		{
			T result = default(T);
			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++)
			{
				Visual visual = (Visual)VisualTreeHelper.GetChild(parent, i);
				result = (visual as T) ?? GetVisualChild<T>(visual);
				if (result != null)
				{
					break;
				}
			}
			return result;
		}

		private void SelectToHighlight(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (!(sender is Xceed.Wpf.Toolkit.IntegerUpDown parent))
			{
				return;
			}
			TextBox visualChild = GetVisualChild<TextBox>(parent);
			if (visualChild != null)
			{
				visualChild.SelectAll();
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/dimmingcurvedialog.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.okButton = (Button)target;
				break;
			case 2:
				this.cancelButton = (Button)target;
				break;
			case 3:
				this.helpButton = (Button)target;
				break;
			case 4:
				this.ListOfPoints = (DataGrid)target;
				this.ListOfPoints.SelectionChanged += new SelectionChangedEventHandler(ListOfPoints_OnSelectionChanged);
				break;
			case 7:
				this.DChart = (WPFCommonControls.DimmingChart)target;
				this.DChart.PointSelected += new PropertyChangedCallback(DChart_OnPointSelected);
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 5:
				((Xceed.Wpf.Toolkit.IntegerUpDown)target).GotFocus += SelectPoint;
				break;
			case 6:
				((Xceed.Wpf.Toolkit.IntegerUpDown)target).ValueChanged += SelectToHighlight;
				((Xceed.Wpf.Toolkit.IntegerUpDown)target).GotFocus += SelectPoint;
				break;
			}
		}
	}
	public class DMXSetEnableValueDialog : Window, IComponentConnector
	{
		internal Button okButton;

		internal Button cancelButton;

		private bool _contentLoaded;

		public DMXSetEnableValueDialog()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/dmxsetenablevaluedialog.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.okButton = (Button)target;
				break;
			case 2:
				this.cancelButton = (Button)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
	public class DMXTab : UserControl, IComponentConnector
	{
		internal RadioButton EnableDMXBySetAlloc;

		internal DataGrid DMXChannelSetup;

		internal StackPanel ChannelsInDMXSetPanel;

		internal DataGrid ChannelsDMX;

		internal DataGrid DMXDisableOptions;

		private bool _contentLoaded;

		public DMXTab()
		{
			this.InitializeComponent();
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/MellaVik;component/dmxtab.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.EnableDMXBySetAlloc = (RadioButton)target;
				break;
			case 2:
				this.DMXChannelSetup = (DataGrid)target;
				break;
			case 3:
				this.ChannelsInDMXSetPanel = (StackPanel)target;
				break;
			case 4:
				this.ChannelsDMX = (DataGrid)target;
				break;
			case 5:
				this.DMXDisableOptions = (DataGrid)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
}
