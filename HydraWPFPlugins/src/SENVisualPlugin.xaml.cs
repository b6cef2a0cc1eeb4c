/*
 * Hosts a multi-sensor unit editor inside a host application as a WPF visual plugin.
 * OnCreateUnitDialog builds the unit, its controller and a view model tree from the network. It
 * then reads the unit into the scenario, occupancy and bank-switching view models, with retries,
 * and subscribes to network and scenario changes that OnCloseUnitDialog later removes. Apply and
 * Save & Close validate the occupancy settings before saving through the controller, while
 * FlushData writes the view models back into the unit's parameter list. AbleOpenInCSharpWizard
 * decides whether a unit's stored parameters fit this editor, and messages, help and the switch to
 * the classic view all go through the host's interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.Interface;
using CBusLogicModel.Logic;
using CBusLogicModel.Units;
using CBusLogicModel.Units.MultiSensor;
using GlobalCommon;
using HydraCommon;
using HydraWPFPlugins;
using MultiSensorPage;
using MultiSensorPage.ViewModel;
using MVVMBase;
using MVVMBase.SharedControl;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using SharpLogger;
using WPFCommonControls;

namespace HydraWPFPlugins;

[NeedsManagedWrapper(typeof (WrappersSensor))]
[VisualPlugin]
[Plugin]
public partial class SENVisualPlugin : HydraWPFVisualPluginBase, IVisualControl, IUserInterface
{
	/// <summary>
	/// Win32 non-client left-button-down message; TittleBarMouseDown sends it with HT_CAPTION so
	/// the parent window treats a click on this control's title bar as a press on its caption and
	/// follows the mouse.
	/// </summary>
	public const int WM_NCLBUTTONDOWN = 161;

	public const int HT_CAPTION = 2;

	/// <summary>
	/// Total number of read attempts, not extra retries: with 2, the reads in OnCreateUnitDialog
	/// run at most twice with one 1 s pause between. It is static and writable, so a change affects
	/// every dialog opened afterwards.
	/// </summary>
	public static int MAX_RETRY_PPLOAD = 2;

	public static readonly DependencyProperty ScenarioSummaryProperty = DependencyProperty.Register("ScenarioSummary", typeof(string), typeof(SENVisualPlugin), new PropertyMetadata(null));

	/// <summary>
	/// Assigned once in OnCreateUnitDialog and also used as the DataContext; the event handlers and
	/// FlushData dereference it without a null check, apart from Wizard_OnHelp.
	/// </summary>
	public MultiSensorVM SenPillVm
	{
		get;
		set;
	}

	public string ScenarioSummary
	{
		get
		{
			return (string)GetValue(ScenarioSummaryProperty);
		}
		set
		{
			SetValue(ScenarioSummaryProperty, value);
		}
	}

	[DllImport("user32.dll")]
	public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

	[DllImport("user32.dll")]
	public static extern bool ReleaseCapture();

	public SENVisualPlugin()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Returns false only when the base call fails or no CBusNetwork is found for the project and
	/// address. It still returns true after a failed load, once the error box has been shown and
	/// CloseForm has run.
	/// </summary>
	public override bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd, bool isReadOnly, string parameters)
	{
		if (!base.OnCreateUnitDialog(projectName, networkAddress, unitAddress, databaseUnit, connectionAddress, portNumber, unitCaption, hwnd, isReadOnly, parameters))
		{
			return false;
		}
		CBusNetwork network = CBusNetworkGlobalManager.GetNetwork(projectName, networkAddress, true) as CBusNetwork;
		if (network == null)
		{
			return false;
		}
		MultiSensorUnit unit = new MultiSensorUnit(projectName, networkAddress, unitAddress, string.Empty, databaseUnit, network, unitCaption);
		string networkType = unit.GetParameterFromCGate("Type", false);
		// Saving to the network needs an open network, a successful DoPSync and a unit Type of
		// SENPILL or SENPIRIB; DoPSync is skipped when the network is closed because of
		// short-circuit evaluation.
		_saveToNetworkEnabled = network.IsNetworkOpen && unit.DoPSync();
		_saveToNetworkEnabled = _saveToNetworkEnabled && (networkType == "SENPILL" || networkType == "SENPIRIB");
		ProjectName = projectName;
		NetworkAddrStr = networkAddress;
		// The controller gets the parent window handle and the host so that its own dialogs can be
		// parented to and shown by the host.
		_unitController = new CBusBaseUnitController(this, unit, network)
		{
			DelphiWindHandler = _parentHwnd,
			DelphiInterface = Host
		};
		_unitController.LoadUnit(databaseUnit);
		// The same unit instance is handed to every child view model, so edits made on any page
		// land in one shared model.
		MultiSensorVM multiSensorVM = new MultiSensorVM();
		multiSensorVM.DelphiHost = Host as ICBusNetworkGlobalDelphiFunctions;
		multiSensorVM.UnitController = _unitController;
		multiSensorVM.Unit = unit;
		multiSensorVM.IsNetworkUnit = !databaseUnit;
		multiSensorVM.EnableSaveToNetwork = _saveToNetworkEnabled;
		multiSensorVM.ScenarioVm.Unit = unit;
		multiSensorVM.OccupancyDetectionVm.Unit = unit;
		multiSensorVM.BankSwitchingVm.Unit = unit;
		multiSensorVM.NotReadOnly = !isReadOnly;
		multiSensorVM.UnitTypeDelphi = parameters;
		SenPillVm = multiSensorVM;
		SenPillVm.UnitTitle = unitCaption;
		SenPillVm.OccupancyDetectionVm.LightLevelTargetVm.Unit = unit;
		SenPillVm.OccupancyDetectionVm.PotA.Unit = unit;
		SenPillVm.OccupancyDetectionVm.PotB.Unit = unit;
		// Occupancy messages are routed through ShowMessage, which maps the WPF icon and shows the
		// box via the host.
		SenPillVm.OccupancyDetectionVm.ShowMsg = ShowMessage;
		SenPillVm.OccupancyDetectionVm.UnitTypeDelphi = parameters;
		SenPillVm.OccupancyDetectionVm.UnitController = SenPillVm.UnitController;
		DataContext = SenPillVm;
		// i counts attempts. Any exception from any of the three reads restarts all of them from
		// the scenario read; on the last attempt the user is told, the form is closed and the loop
		// ends.
		for (int i = 1; ; i++)
		{
			try
			{
				SenPillVm.ScenarioVm.ReadModel();
				// Set after ScenarioVm.ReadModel, so the read cannot overwrite it.
				SenPillVm.ScenarioVm.IsNightMove = true;
				SenPillVm.OccupancyDetectionVm.ReadModel();
				SenPillVm.BankSwitchingVm.ReadModel();
				break;
			}
			catch (Exception)
			{
				if (i >= MAX_RETRY_PPLOAD)
				{
					ICBusNetworkGlobalDelphiFunctions delphiHost = _unitController.DelphiInterface as ICBusNetworkGlobalDelphiFunctions;
					if (delphiHost != null)
					{
						delphiHost.DelphiShowMessageBox("Failed to load data. Please close and try again", "Error", 1, (int)MsgBoxImgType.Error, _parentHwnd);
					}
					CloseForm();
					break;
				}
				// Blocks the thread running this method for one second before the next attempt.
				Thread.Sleep(1000);
			}
		}
		// Subscribed only after the initial reads, so scenario selections made while loading do
		// not trigger an extra occupancy re-read.
		SenPillVm.ScenarioVm.ScenarioSelectedHandle += ScenarioOptChanged;
		network.PropertyChanged += NetworkOnPropertyChanged;
		_showChangeSaveOpt = Visibility.Hidden;
		_showEntireSaveOpt = Visibility.Hidden;
		MultiSenWizard.Focus();
		return true;
	}

	/// <summary>
	/// The network outlives the dialog, so the handler must go, or the network keeps calling into a
	/// closed control; _unitController is null when creation failed before it was built.
	/// </summary>
	public override bool OnCloseUnitDialog()
	{
		// The network is shared and outlives the dialog, so the dialog's handler is removed.
		if (_unitController != null)
			_unitController.Network.PropertyChanged -= NetworkOnPropertyChanged;
		return base.OnCloseUnitDialog();
	}

	/// <summary>
	/// Each line compares the exact string from the parameter list with fixed literals, so the
	/// comparison is case-sensitive: for example "0xFF" fails where "0xff" passes. The &amp;&amp;
	/// chain stops calling GetSingleStrValue once one check fails. The result is the same whether
	/// or not showWarning is set; the flag only controls the message.
	/// </summary>
	public override bool AbleOpenInCSharpWizard(bool showWarning)
	{
		// Assumes OnCreateUnitDialog has already built _unitController.
		List<PPAttribute> ppAttributes = _unitController.Unit.PPAttributes;
		bool allAccepted = true;
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightIndex") == "0x0";
		// LightLevel passes with any one of three exact ten-byte values; every other value blocks
		// the editor.
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevel") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0 0xff 0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevel") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0 0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevel") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0 0xff 0x0");
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "DebounceTime") == "0xd";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LongPressTime") == "0x19";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PIRDark") == "0x4";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "IRBank") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "DisableIR") == "1";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "IRBankKeyOffset") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "EEPROMLevelStore") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LearnMode") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LearnAnyApp") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LearnedFlag") == "1";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "EEPROMChecksumAlarm") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "RampRate") == "0x1 0x3";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "StatusReportInterval") == "0x3";
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "CorridorLinkOfficeBlock") == "0x1" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "CorridorLinkOfficeBlock") == "0x0");
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "CorridorLinkBlock") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "CorridorLinkActive") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "IndicatorControl") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "BroadcastActive") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "TimerExpiryCommand") == "0xf 0xf 0xf 0xf 0xf 0xf 0xf 0xf";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "BlockGroupLogic") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "BlockBankSwitchActive") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SingleJoinEnablerGroup") == "0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "DualJoinEnablerGroup") == "0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "CorridorLinkEnablerGroup") == "0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SingleJoinEnablerControlGroup") == "0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "DualJoinEnablerControlGroup") == "0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "ControlAppGroupAddress") == "0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SceneKeySelector") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PECFunctionIRKey") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PECFunctionIRActive") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PIRFunctionIRKey") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PIRFunctionIRActive") == "0";
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "PECLevelStore") == "1" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "PECLevelStore") == "0");
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PIRLevelStore") == "1";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PotentiometerBBankSwitchEnable") == "0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelStore1") == "0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelStore2") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SceneTablePointer") == "0xa2 0xb6 0xca 0xde 0xff 0xff 0xff 0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "PatchEnable") == "0xff 0xff";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SceneTable") == "0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff";
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "CUSTYPE") == "0xff 0xff 0xff 0xff 0xff 0xff 0xff 0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "CUSTYPE") == "0xaa 0xff 0xff 0xff 0xff 0xff 0xff 0xff");
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "DisableIRNEC") == "1";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SceneToggleSelector") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "KeyDisableInverted") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SceneCycleSelector") == "0";
		allAccepted = allAccepted && PPListHelpUtility.GetSingleStrValue(ppAttributes, "SecondApplicationBlocks") == "0x0";
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "RetardationIndex") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "RetardationIndex") == "0x0");
		// For these group parameters an empty string passes as well as the listed values.
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "PowerUpTargetGroupLevel") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "PowerUpTargetGroupLevel") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "PowerUpMarginGroupLevel") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "PowerUpMarginGroupLevel") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "PowerUpBankSwitchGroupLevel") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "PowerUpBankSwitchGroupLevel") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelTargetGroup") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelTargetGroup") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelMarginGroup") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelMarginGroup") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchThresholdGroup") == "0xff" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchThresholdGroup") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelTargetGroupLevelStore") == "0" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelTargetGroupLevelStore") == "1" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelTargetGroupLevelStore") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelMarginGroupLevelStore") == "0" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelMarginGroupLevelStore") == "1" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "LightLevelMarginGroupLevelStore") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchGroupLevelStore") == "0" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchGroupLevelStore") == "1" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchGroupLevelStore") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchThresholdBehaviour") == "0x0" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchThresholdBehaviour") == "0x1" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchThresholdBehaviour") == "");
		allAccepted = allAccepted && (PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchGroupUsed") == "0x0 0x0 0x0 0x0 0x0 0x0 0x0 0x0" || PPListHelpUtility.GetSingleStrValue(ppAttributes, "BankSwitchGroupUsed") == "");
		// The warning appears only when showWarning is set and the host implements
		// ICBusNetworkGlobalDelphiFunctions; otherwise false is returned silently.
		if (!allAccepted)
		{
			if (showWarning)
			{
				ICBusNetworkGlobalDelphiFunctions delphiHost = _unitController.DelphiInterface as ICBusNetworkGlobalDelphiFunctions;
				if (delphiHost != null)
				{
					delphiHost.DelphiShowMessageBox("You cannot switch to the Rapid Commissioning Tool from the Classic view until returning the unsupported parameters to their original values. Alternatively, you can reset the unit configuration by clicking the Reset Unit button and Apply. Using the Reset Unit button, resets the unit to its default configuration.", "Warning", 1, (int)MsgBoxImgType.Warning, _parentHwnd);
				}
			}
		}
		return allAccepted;
	}

	/// <summary>
	/// Always true; this control's own title bar supplies dragging (TittleBarMouseDown) and closing
	/// (Label_MouseDown).
	/// </summary>
	public override bool HideDelphiTitleBar()
	{
		return true;
	}

	/// <summary>
	/// Only a selection (NewValue true) re-reads the occupancy model, so switching scenarios causes
	/// one re-read and the deselect event is ignored.
	/// </summary>
	private void ScenarioOptChanged(object s, PropertyChangedEventArgsWithValue<bool> e)
	{
		if (e.NewValue)
		{
			SenPillVm.OccupancyDetectionVm.ReadModel();
		}
	}

	/// <summary>
	/// Any property change on the network, whatever its name, refreshes these four group and
	/// application data sources.
	/// </summary>
	private void NetworkOnPropertyChanged(object s, PropertyChangedEventArgs e)
	{
		SenPillVm.OccupancyDetectionVm.VirtualKeyApp.RefreshDataSource(true);
		SenPillVm.OccupancyDetectionVm.VirtualKeyGroup.RefreshDataSource(true);
		SenPillVm.OccupancyDetectionVm.Override.OverrideGroup.RefreshDataSource(true);
		SenPillVm.OccupancyDetectionVm.LightLevelHarvestVm.EnableGroup.RefreshDataSource(true);
	}

	/// <summary>
	/// The confirmation box is owned by the host window handle so it stays modal over it; the form
	/// closes only when the user chooses to continue.
	/// </summary>
	private void MultiSensorWizard_OnCancel(object sender, RoutedEventArgs e)
	{
		WPFCommonControls.MessageBox messageBox = new WPFCommonControls.MessageBox();
		new WindowInteropHelper(messageBox)
		{
			Owner = _parentHwnd
		};
		messageBox.ShowDialog("Are you sure you want to close the Rapid Commissioning Tool? (You will lose any unsaved changes for this unit)", "Confirm");
		if (messageBox.Continue)
		{
			CloseForm();
		}
	}

	/// <summary>
	/// Host is cast directly, so this throws InvalidCastException when the host lacks the
	/// interface, unlike the "as" checks used elsewhere.
	/// </summary>
	public void SetUseHydraWPFGUI(bool b)
	{
		((ICBusNetworkGlobalDelphiFunctions)Host).SetDelphiUseHydraWPFGUIForSENPILL(b);
	}

	public bool CheckUseHydraWPFGUI()
	{
		return ((ICBusNetworkGlobalDelphiFunctions)Host).CheckDelphiUseeHydraWPFGUIForSENPILL();
	}

	/// <summary>
	/// Uses the same confirmation as Cancel; when the user continues, ToClassicView does nothing
	/// unless Host implements IVisualCSharpToDelphi.
	/// </summary>
	public void SwitchToClassicView(object sender, RoutedEventArgs e)
	{
		WPFCommonControls.MessageBox messageBox = new WPFCommonControls.MessageBox();
		new WindowInteropHelper(messageBox)
		{
			Owner = _parentHwnd
		};
		messageBox.ShowDialog("Are you sure you want to close the Rapid Commissioning Tool? (You will lose any unsaved changes for this unit)", "Confirm");
		if (messageBox.Continue)
		{
			ToClassicView();
		}
	}

	/// <summary>
	/// Saves without closing, and the result of SaveUnit is not checked here; OnSaveCloseUnit
	/// closes only when SaveUnit returns true.
	/// </summary>
	private void OnApplyOpenUnit(object sender, RoutedEventArgs e)
	{
		if (Validate())
		{
			_unitController.SaveUnit();
		}
	}

	/// <summary>
	/// Returns true when occupancy validation passes. A failure with code 20093 shows msg in a
	/// warning dialog and lets the user go on anyway; any other code returns false without showing
	/// msg here. Example: errCode 20093 and the user continues gives true, while errCode 5 gives
	/// false.
	/// </summary>
	private bool Validate()
	{
		int errCode;
		string msg;
		if (!SenPillVm.OccupancyDetectionVm.Validate(out errCode, out msg))
		{
			if (errCode != 20093)
			{
				return false;
			}
			SenpillDialog senpillDialog = new SenpillDialog(msg, "Unrecommended Configuration", System.Drawing.SystemIcons.Warning);
			new WindowInteropHelper(senpillDialog).Owner = _parentHwnd;
			senpillDialog.ShowDialog();
			if (!senpillDialog.Continue)
			{
				return false;
			}
		}
		return true;
	}

	private void OnSaveCloseUnit(object sender, RoutedEventArgs e)
	{
		if (!Validate())
		{
			return;
		}
		if (_unitController.SaveUnit())
		{
			CloseForm();
		}
	}

	private void ToClassicView()
	{
		if (Host is IVisualCSharpToDelphi)
		{
			Log.Info("Change to Classic View.");
			((IVisualCSharpToDelphi)Host).ChangeToClassicView();
		}
	}

	/// <summary>
	/// The PP list is reset first, then scenario settings are written, then either bank-switching
	/// or occupancy settings, never both, depending on IsBankSwitch.
	/// </summary>
	public override void FlushData()
	{
		SenPillVm.ResetPPList();
		SenPillVm.ScenarioVm.WriteModel();
		if (SenPillVm.ScenarioVm.IsBankSwitch)
		{
			SenPillVm.BankSwitchingVm.WriteModel();
		}
		else
		{
			SenPillVm.OccupancyDetectionVm.WriteModel();
		}
	}

	/// <summary>
	/// In WPF, Asterisk equals Information, Hand equals Error and Stop, and Exclamation equals
	/// Warning, so those named values map as well; None and any other value fall back to
	/// Information. Nothing is shown when the controller's host lacks
	/// ICBusNetworkGlobalDelphiFunctions.
	/// </summary>
	public void ShowMessage(string tittle, string message, MessageBoxImage img)
	{
		ICBusNetworkGlobalDelphiFunctions delphiHost = _unitController.DelphiInterface as ICBusNetworkGlobalDelphiFunctions;
		MsgBoxImgType imgType;
		if (img == MessageBoxImage.Asterisk)
		{
			imgType = MsgBoxImgType.Information;
		}
		else if (img == MessageBoxImage.Hand)
		{
			imgType = MsgBoxImgType.Error;
		}
		else if (img == MessageBoxImage.Question)
		{
			imgType = MsgBoxImgType.Question;
		}
		else if (img == MessageBoxImage.Exclamation)
		{
			imgType = MsgBoxImgType.Warning;
		}
		else
		{
			imgType = MsgBoxImgType.Information;
		}
		if (delphiHost != null)
		{
			delphiHost.DelphiShowMessageBox(message, tittle, 1, (int)imgType, _parentHwnd);
		}
	}

	private void TittleBarMouseDown(object sender, MouseButtonEventArgs e)
	{
		// Mouse capture is released first so the window manager, not this element, receives the
		// following mouse moves of the caption drag.
		ReleaseCapture();
		SendMessage(_parentHwnd, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
	}

	/// <summary>
	/// Closes at once, without the confirmation that MultiSensorWizard_OnCancel asks for.
	/// </summary>
	private void Label_MouseDown(object sender, MouseButtonEventArgs e)
	{
		CloseForm();
	}

	/// <summary>
	/// The help topic depends on unit type, then page, then scenario. Page1 is checked first and
	/// the first true scenario flag wins. For another unit type, or no flag set, helpId stays 0 and
	/// the host is still asked to show help.
	/// </summary>
	private void Wizard_OnHelp(object sender, RoutedEventArgs e)
	{
		// Guards against help being requested before OnCreateUnitDialog has finished setting up
		// the view models.
		if (SenPillVm == null || SenPillVm.ScenarioVm == null)
		{
			return;
		}
		int helpId = 0;
		MultiSensorVM multiSensorVM = DataContext as MultiSensorVM;
		if (multiSensorVM == null)
		{
			return;
		}
		if (multiSensorVM.UnitTypeDelphi == "SENPILL")
		{
			if (MultiSenWizard.CurrentPage.Equals(Page1))
			{
				helpId = 22397;
			}
			else if (SenPillVm.ScenarioVm.IsNightMove)
			{
				helpId = 22404;
			}
			else if (SenPillVm.ScenarioVm.IsDayNightMove)
			{
				helpId = 22403;
			}
			else if (SenPillVm.ScenarioVm.IsAbsenceDetect)
			{
				helpId = 22402;
			}
		}
		else if (multiSensorVM.UnitTypeDelphi == "SENPIRIB")
		{
			if (MultiSenWizard.CurrentPage.Equals(Page1))
			{
				helpId = 22747;
			}
			else if (SenPillVm.ScenarioVm.IsNightMove)
			{
				helpId = 22749;
			}
			else if (SenPillVm.ScenarioVm.IsDayNightMove)
			{
				helpId = 22748;
			}
			else if (SenPillVm.ScenarioVm.IsAbsenceDetect)
			{
				helpId = 22750;
			}
		}
		((ICBusNetworkGlobalDelphiFunctions)Host).ShowDelphiHelp(helpId);
	}

	/// <summary>
	/// F1 reuses the help handler with null arguments, which it never reads; e.Handled is left
	/// unset, so the key keeps routing.
	/// </summary>
	private void MultiSenWizard_OnKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key != Key.F1)
		{
			return;
		}
		Wizard_OnHelp(null, null);
	}
}
