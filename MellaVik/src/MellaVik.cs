/*
 * Two mappers move data between a unit model and the scenes and recovery tab view models through
 * the shared Dict. FromModel reuses the view model stored under VMKey or builds a new one, fills
 * it from the model, then stores it back. ToModel pushes view model edits back to the model.
 */
using System;
using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.RecoveryTab;
using MellaVik.ViewModel.ScenesTab;
using CBusLogicModel.Units.ArcDimmer;
using HydraCommon;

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
			// A missing controller yields IntPtr.Zero as the window handle.
			IntPtr delphiWindHandler = controller?.DelphiWindHandler ?? IntPtr.Zero;
			// Falls back to PelreNex12Conf.Ins() when the entry isn't a PelreNexConf.
			PelreNexConf pelreNexConf = (Dict[PelreNexGlobalName.GetInstance().PelreNexConf] as PelreNexConf) ?? PelreNex12Conf.Ins();
			// Building a new view model requires the ChannelsTab entry to hold a ChannelsTabVM,
			// whose channel group address map is passed in.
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
			// Looks up the RecoveryTab global key, not VMKey, so only a view model stored there is
			// written back.
			if (Dict[PelreNexGlobalName.GetInstance().RecoveryTab] is RecoveryTabVM recoveryTabVM)
			{
				recoveryTabVM.VM2Model();
			}
		}
	}
}
