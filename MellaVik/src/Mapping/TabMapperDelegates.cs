/*
 * Copies settings between a unit model (CBusBaseModel and its named PPAttributes) and one view
 * model per tab, all kept in a shared NotifyingDictionary under string keys. Each tab has a loader
 * that pairs a from-model mapper with a to-model mapper for a given vmKey. Each from-model mapper
 * reuses the view model already stored under vmKey or builds a new one, fills it from the unit,
 * and leaves it in the dictionary. Several mappers also read entries that other mappers or the
 * host put there first ("ChannelsTab", "LogicTab", "UnitIdentificationTab", "Controller",
 * "DelphiHost", "LoadingData"), so tabs must be loaded in an order that satisfies these reads. The
 * static _dict, set by the unit identification mapper, lets two event handlers pass channel group
 * and primary application changes to the scenes, special scenes and channels view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.DiagnosticTab;
using MellaVik.ViewModel.DMXTab;
using MellaVik.ViewModel.FadeTimesTab;
using MellaVik.ViewModel.LogicTabNew;
using MellaVik.ViewModel.ScenesTab;
using MellaVik.ViewModel.SpecialScenesTab;
using MellaVik.ViewModel.StatusTab;
using MellaVik.ViewModel.CBusDisableTab;
using MellaVik.ViewModel.UnitIdentificationTab;
using MellaVik.ViewModel.RecoveryTab;

using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Protocol;
using CBusLogicModel.Units;
using CBusLogicModel.Units.ArcDimmer;



using WPFCommonControls;

using MVVMBase;
using MVVMBase.DictionaryViewModel;

namespace MellaVik.Mapping
{
    public static class TabMapperDelegates
    {
        /// <summary>
        /// Shared by every unit because it is static, so the last dictionary passed to
        /// FromModelUnitIDTabMapper wins. Both event handlers return at once while it is null, so
        /// group and application changes are ignored until the unit identification tab has been
        /// loaded.
        /// </summary>
        private static NotifyingDictionary _dict = null;

        #region Scenes Tab Mapper Delegates

        /// <summary>
        /// Pairs the scenes from-model and to-model mappers under vmKey so the loader/saver can
        /// call them.
        /// </summary>
        public static ViewModelMapping ScenesTabMapperLoader(string vmKey)
        {
            return new ViewModelMapping(FromModelScenesTabMapper, ToModelScenesMapper, vmKey);
        }

        /// <summary>
        /// Returns without touching the dictionary when the unit or its network is null. A new
        /// ScenesTabVM needs the channels tab's group address map, so "ChannelsTab" must already
        /// hold a ChannelsTabVM the first time this runs.
        /// </summary>
        public static void FromModelScenesTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (unit == null || unit.Network == null)
                return;

            var controller = dictionary["Controller"].Value as ArcDimmerUnitController;
            // If "Controller" holds no ArcDimmerUnitController, IntPtr.Zero is used as the window
            // handle instead of failing.
            var delphiWinHandler = controller == null ? IntPtr.Zero : controller.DelphiWindHandler;

            ScenesTabVM sceneVM = dictionary.ContainsKey(vmKey) ?
                    (ScenesTabVM)dictionary[vmKey].Value : new ScenesTabVM(PelreNex12Conf.Ins(), unit,
                        dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps, delphiWinHandler,
                        (dictionary["ChannelsTab"].Value as ChannelsTabVM).ChannelGroupAddrMap);

            // Runs on both new and reused view models, so every load refreshes a reused scenes
            // view model from the unit.
            sceneVM.Model2VM();

            // The entry is added only when missing, so a reused view model keeps its existing
            // NotifyingObject wrapper instead of getting a new one.
            if (!dictionary.ContainsKey(vmKey))
                dictionary.Add(vmKey, new NotifyingObject(sceneVM));

        }

        /// <summary>
        /// Does nothing when the tab was never loaded or the entry holds another type, unlike the
        /// C-Bus Disable and fade times savers, which throw on a missing key.
        /// </summary>
        public static void ToModelScenesMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (!dictionary.ContainsKey(vmKey))
                return;

            ScenesTabVM sceneVM = dictionary[vmKey].Value as ScenesTabVM;
            if (sceneVM == null)
                return;

            sceneVM.VM2Model();

        }

        #endregion

        #region Recovery Tab Mapper Delegates

        /// <summary>
        /// Pairs the recovery from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping RecoveryTabMapperLoader(string vmKey)
        {
            return new ViewModelMapping(FromModelRecoveryTabMapper, ToModelRecoveryTabMapper, vmKey);
        }

        /// <summary>
        /// Works on a fixed layout of 12 channels and 4 logic groups. It reads group names from the
        /// "ChannelsTab" and "LogicTab" view models, so both must be loaded before this runs. The
        /// other values come from the unit's attributes.
        /// </summary>
        public static void FromModelRecoveryTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            PPAttributeConverter conversionFromList = PPAttributeConverter.GetDefaultConverter();
            PPAttributeConverter conversionBool = PPAttributeConverter.GetBoolConverter();
            PPAttributeConverter conversionInt = PPAttributeConverter.GetIntConverter();
            RecoveryTabVM tabVM = dictionary.ContainsKey(vmKey) ? (RecoveryTabVM)dictionary[vmKey].Value : new RecoveryTabVM();

            // Labels are rebuilt on every call, e.g. i = 0 gives "Channel 1" and i = 11 gives
            // "Channel 12".
            for (int i = 0; i < 12; i++)
            {
                tabVM.Channels[i].ChannelName = "Channel " + (i + 1);
            }
            // Group names are matched to rows by position in ChannelColl, so the channels
            // collection must not have more rows than tabVM.Channels.
            var channels = ((ChannelsTabVM)dictionary["ChannelsTab"].Value).ChannelColl;

            for (int i = 0; i < channels.Count; i++)
            {
                var channel = channels[i];
                // A channel with no group selected keeps whatever GroupName its row already had,
                // which on a reused view model is the name from the previous load.
                if (channel != null && channel.CBusGroupColl != null && channel.CBusGroupColl.ItemSelected != null)
                {
                    tabVM.Channels[i].GroupName = channel.CBusGroupColl.ItemSelected.Name;
                }
            }

            // The converter yields one value per channel, and the first 12 are read as bools.
            var sceneRecoveryEnable = conversionBool.ConvertToUI(PPAttibuteHelper.GetByName(unit.PPAttributes, "LevelStoreEnable"));
            for (int i = 0; i < 12; i++)
            {
                tabVM.Channels[i].AutoLevelStore = (bool)sceneRecoveryEnable[i];
            }

            var sceneRecoveryDelays = conversionInt.ConvertToUI(PPAttibuteHelper.GetByName(unit.PPAttributes, "SceneRecoveryDelays"));
            for (int i = 0; i < 12; i++)
            {
                tabVM.Channels[i].Delay = (int)sceneRecoveryDelays[i];
            }

            // "LightLevel" holds 16 values: indices 0 to 11 are the channel levels and indices 12
            // to 15 are the four logic group levels, e.g. index 13 goes to LogicGroups[1].
            var lightLevels = conversionInt.ConvertToUI(PPAttibuteHelper.GetByName(unit.PPAttributes, "LightLevel"));
            for (int i = 0; i < 12; i++)
            {
                tabVM.Channels[i].Level = (int)lightLevels[i];
            }
            for (int i = 0; i < 4; i++)
            {
                tabVM.LogicGroups[i].Level = (int)lightLevels[i + 12];
            }

            // Logic group labels are rebuilt on every call, e.g. i = 3 gives "Logic Group 4".
            for (int i = 0; i < 4; i++)
            {
                tabVM.LogicGroups[i].LogicGroupLabel = "Logic Group " + (i + 1);
            }

            // Logic rows are matched by index, so the logic tab must have been loaded and must not
            // have more rows than tabVM.LogicGroups.
            var logicGroups = ((LogicTabVM)dictionary["LogicTab"].Value).GroupRow;
            for (int i = 0; i < logicGroups.Count; i++)
            {
                var logicGroup = logicGroups[i];
                if (logicGroup != null && logicGroup.LogicGroup != null && logicGroup.LogicGroup.ItemSelected != null)
                {
                    tabVM.LogicGroups[i].GroupName = logicGroup.LogicGroup.ItemSelected.Name;
                }
            }

            var logicSceneRecoveryEnable = conversionBool.ConvertToUI(PPAttibuteHelper.GetByName(unit.PPAttributes, "LogicLevelStoreEnable"));
            for (int i = 0; i < 4; i++)
            {
                tabVM.LogicGroups[i].AutoLevelStore = (bool)logicSceneRecoveryEnable[i];
            }

            // A new wrapper is stored on every call, including when the view model was reused.
            dictionary[vmKey] = new NotifyingObject(tabVM);
        }

        /// <summary>
        /// Reads the fixed key "RecoveryTab" and ignores vmKey. Only the level-store flags, delays
        /// and levels are written back; channel and group names are display-only here. Each list
        /// follows the order of its view model collection, which matches the index layout the
        /// from-model mapper reads.
        /// </summary>
        public static void ToModelRecoveryTabMapper(Dictionary<string, NotifyingObject> dictionary, CBusBaseModel unit, string vmKey)
        {
            PPAttributeConverter conversionBool = PPAttributeConverter.GetBoolConverter();
            PPAttributeConverter conversionInt = PPAttributeConverter.GetIntConverter();
            var recoveryTabVM = (RecoveryTabVM)dictionary["RecoveryTab"].Value;

            List<bool> recoveryEnableColl = recoveryTabVM.Channels.Select(channel => channel.AutoLevelStore).ToList();

            conversionBool.ConvertToModel(recoveryEnableColl, PPAttibuteHelper.GetByName(unit.PPAttributes, "LevelStoreEnable"));

            List<int> recoveryDelayColl = recoveryTabVM.Channels.Select(channel => channel.Delay).ToList();

            conversionInt.ConvertToModel(recoveryDelayColl, PPAttibuteHelper.GetByName(unit.PPAttributes, "SceneRecoveryDelays"));

            var logicRecoveryEnable = recoveryTabVM.LogicGroups.Select(logicGroup => logicGroup.AutoLevelStore).ToList();

            conversionBool.ConvertToModel(logicRecoveryEnable, PPAttibuteHelper.GetByName(unit.PPAttributes, "LogicLevelStoreEnable"));

            // Logic levels are appended after the channel levels, rebuilding the 16-value
            // "LightLevel" layout, e.g. 12 channel levels and then 4 logic levels, so index 12 is
            // logic group 1.
            List<int> LevelsColl = recoveryTabVM.Channels.Select(channel => channel.Level).ToList();
            List<int> LogicLevels = recoveryTabVM.LogicGroups.Select(logicGroup => logicGroup.Level).ToList();
            LevelsColl.AddRange(LogicLevels);

            conversionInt.ConvertToModel(LevelsColl, PPAttibuteHelper.GetByName(unit.PPAttributes, "LightLevel"));
        }

        #endregion

        #region CBusDisableTab Mapper Delegates

        /// <summary>
        /// Pairs the C-Bus Disable from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping CBusDisableTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelCBusDisableMapper, ToModelCBusDisableMapper, vmKey);
        }

        /// <summary>
        /// Unlike the scenes mapper, this does not check unit.Network for null before using it.
        /// </summary>
        public static void FromModelCBusDisableMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            CBusDisableTabVM disableVM = dictionary.ContainsKey(vmKey) ?
                         (CBusDisableTabVM)dictionary[vmKey].Value :
                         new CBusDisableTabVM(PelreNex12Conf.Ins(), unit);

            // The Delphi interface and application are set before Model2VM, on both new and reused
            // view models.
            disableVM.NetworkVarVM.DelphiInterface = dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps;

            // The application at address 203 is looked up again on the unit's network on every
            // load.
            disableVM.NetworkVarVM.CurrentCBusApplication = unit.Network.GetApplicationByAddress(203, true);

            disableVM.Model2VM();

            dictionary[vmKey] = new NotifyingObject(disableVM);
        }

        /// <summary>
        /// Throws InvalidDataException when the tab was never loaded, but returns quietly when the
        /// entry holds another type.
        /// </summary>
        public static void ToModelCBusDisableMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (!dictionary.ContainsKey(vmKey))
                throw new System.IO.InvalidDataException("Cannot save C-Bus Disable data!!");

            CBusDisableTabVM disableVM = dictionary[vmKey].Value as CBusDisableTabVM;
            if (disableVM == null)
                return;

            disableVM.VM2Model();
        }

        #endregion

        #region C-Bus Fade Times

        /// <summary>
        /// Pairs the fade times from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping CBusFadeTimesTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelCBusFadeTimesMapper, ToModelCBusFadeTimesMapper, vmKey);
        }

        public static void FromModelCBusFadeTimesMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            CBusFadeTimesTabVM fadeTimesVM = dictionary.ContainsKey(vmKey) ?
                         (CBusFadeTimesTabVM)dictionary[vmKey].Value :
                         new CBusFadeTimesTabVM(PelreNex12Conf.Ins(), unit);

            // Model2VM runs before DelphiWndHandler is assigned, so on a newly created view model
            // the handle is not yet set while Model2VM runs.
            fadeTimesVM.Model2VM();

            // The controller is cast directly here, not with a fallback to IntPtr.Zero, so
            // "Controller" must hold an ArcDimmerUnitController.
            fadeTimesVM.DelphiWndHandler = ((ArcDimmerUnitController)dictionary["Controller"].Value).DelphiWindHandler;

            dictionary[vmKey] = new NotifyingObject(fadeTimesVM);
        }

        /// <summary>
        /// Throws when the tab was never loaded, and does nothing when the entry holds another
        /// type.
        /// </summary>
        public static void ToModelCBusFadeTimesMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (!dictionary.ContainsKey(vmKey))
                throw new System.IO.InvalidDataException("Cannot save C-Bus FadeTimes data!!");

            CBusFadeTimesTabVM fadeTimesVM = dictionary[vmKey].Value as CBusFadeTimesTabVM;
            if (fadeTimesVM == null)
                return;

            fadeTimesVM.VM2Model();
        }
        #endregion

        #region Logic Tab Mappers
        /// <summary>
        /// Loader for the logic tab mapper
        /// </summary>
        /// <param name="vmKey">Key of the view model</param>
        /// <returns>Mapping to assign to the loader/saver</returns>
        public static ViewModelMapping LogicTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelLogicTabMapper, ToModelLogicTabMapper, vmKey);
        }

        /// <summary>
        /// Mapper from the model to the VM
        /// </summary>
        /// <param name="dictionary">Dictionary that is being used to integrate the unit</param>
        /// <param name="unit">Unit to convert</param>
        /// <param name="vmkey">VM key of the unit</param>
        private static void FromModelLogicTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmkey)
        {
            // Converts "LogicFunction" to one bool per channel for the Min/Max columns below.
            var conversionBool = PPAttributeConverter.GetBoolConverter();

            LogicTabVM tabVM;

            // If it was already created in other tab we only have to modify the UI elements
            if (dictionary.ContainsKey(vmkey))
            {
                // A reused view model keeps its existing wrapper and handler subscriptions, and
                // only its contents are refreshed below.
                tabVM = (LogicTabVM)dictionary[vmkey].Value;

            }
            else
            {
                // This tab is responsible of creating the view model for this tab
                tabVM = new LogicTabVM(4, 12);

                // The entry is added before the rows are filled, so the dictionary holds the view
                // model even while it is still being populated.
                dictionary.Add(vmkey, new NotifyingObject(tabVM));

                // Attached once, when the view model is created: group selection changes in logic
                // rows are forwarded to the other tabs through the dictionary.
                foreach (var item in tabVM.GroupRow)
                    item.ChannelGroupSelectionChangedHandler += (sender, arg) => dictionary.BroadcastPropertyChange(sender, arg, true);
            }



            // The loops below assume four GroupRow entries, each with twelve ChannelsEnabled
            // slots.
            foreach (var item in tabVM.GroupRow)
            {
                // The primary application comes from the unit identification tab, which must
                // already be loaded. It is reapplied on every load, so a changed primary
                // application reaches every logic row.
                item.LogicGroup.CurrentCBusApplication = ((UnitIdentificationTabVM)dictionary["UnitIdentificationTab"].Value).PrimaryAppColl.GetSelected();

                item.LogicGroup.DelphiInterface = dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps;
            }


            for (int i = 0; i < 4; i++)
            {
                // Names come from the attributes "Logic1Name" to "Logic4Name", and each Value must
                // be a string.
                tabVM.GroupRow[i].LogicChannelName = (String)PPAttibuteHelper.GetByName(unit.PPAttributes, "Logic" + (i + 1) + "Name").Value;
            }

            for (int i = 0; i < 4; i++)
            {
                var channels = new List<int>();

                // The attribute name is built from i + 3, e.g. i = 0 reads "LogicGA13Associations"
                // and i = 3 reads "LogicGA16Associations". The result must hold at least 12
                // values.
                PPListHelpUtility.GetHexIntValue(unit.PPAttributes, "LogicGA1" + (i + 3) + "Associations", ref channels);

                // Disable all the channels that are Associated
                for (int numChannels = 0; numChannels < 12; numChannels++)
                {
                    // Any nonzero value marks the channel as enabled for this logic row, and zero
                    // leaves it false.
                    tabVM.GroupRow[i].ChannelsEnabled[numChannels] = channels[numChannels] != 0;
                }
            }



            // "GroupAddress" is read again on every pass, but only its values at indices 12 to 15,
            // after the 12 channel groups, are used, one as the group for each logic row.
            for (int i = 0; i < 4; i++)
            {
                int channelGroup;
                var channelsGroup = new List<int>();
                PPListHelpUtility.GetHexIntValue(unit.PPAttributes, "GroupAddress", ref channelsGroup);
                // For example, row i = 1 takes channelsGroup[13].
                channelGroup = channelsGroup[i + 12];

                tabVM.GroupRow[i].LogicGroup.Select(channelGroup, true);
            }


            // One flag per channel: true puts the channel in the Max column and false in the Min
            // column, so ChannelMins and ChannelMaxs are always opposite after this loop.
            var conversionList = conversionBool.ConvertToUI(PPAttibuteHelper.GetByName(unit.PPAttributes, "LogicFunction"));
            for (int i = 0; i < 12; i++)
            {
                if ((bool)conversionList[i])
                {
                    tabVM.ChannelMins[i] = false;
                    tabVM.ChannelMaxs[i] = true;
                }
                else
                {
                    tabVM.ChannelMins[i] = true;
                    tabVM.ChannelMaxs[i] = false;
                }
            }
        }

        /// <summary>
        /// Mapper from the VM to the model
        /// </summary>
        /// <param name="dictionary">Dictionary that is being used to save the unit</param>
        /// <param name="unit">Unit to convert</param>
        /// <param name="vmkey">VM key of the unit</param>
        private static void ToModelLogicTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmkey)
        {
            var conversionBool = PPAttributeConverter.GetBoolConverter();
            var conversion = PPAttributeConverter.GetIntConverter();
            // Reads the fixed key "LogicTab" and ignores vmkey. Logic row group selections are not
            // written back by this method.
            var tabVM = (LogicTabVM)dictionary["LogicTab"].Value;
            for (int i = 0; i < 4; i++)
            {
                PPAttibuteHelper.GetByName(unit.PPAttributes, "Logic" + (i + 1) + "Name").Value = tabVM.GroupRow[i].LogicChannelName;
            }


            for (int i = 0; i < 4; i++)
            {
                // Writes each row's ChannelsEnabled flags back to the same "LogicGA13Associations"
                // to "LogicGA16Associations" attributes that the from-model mapper reads.
                PPAttibuteHelper.ConvertToModel(
                    PPAttibuteHelper.GetByName(unit.PPAttributes, "LogicGA1" + (i + 3) + "Associations"),
                    tabVM.GroupRow[i].ChannelsEnabled.ToList());
            }
            // Only ChannelMaxs is stored, because ChannelMins is always its opposite when loaded.
            conversionBool.ConvertToModel(tabVM.ChannelMaxs.ToList(), PPAttibuteHelper.GetByName(unit.PPAttributes, "LogicFunction"));
        }
        #endregion


        #region Diagnostic Tab Mappers

        /// <summary>
        /// Pairs the diagnostic from-model mapper with a to-model mapper that does nothing.
        /// </summary>
        public static ViewModelMapping DiagnosticTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelDiagnosticTabMapper, ToModelDiagnosticTabMapper, vmKey);
        }

        public static void FromModelDiagnosticTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmkey)
        {
            Func<string, object> toUIYesNo = ConverterDelegates.ToUIYesNoToBoolConverterDelegate;
            PPAttributeConverter intConvert = PPAttributeConverter.GetIntConverter();

            DiagnosticTabVM tabVM;

            // If it was already created in other tab we only have to modify the UI elements
            if (dictionary.ContainsKey(vmkey))
            {
                tabVM = (DiagnosticTabVM)dictionary[vmkey].Value;

            }
            else
            {
                // This tab is responsible of creating the view model for this tab
                tabVM = new DiagnosticTabVM();

                dictionary.Add(vmkey, new NotifyingObject(tabVM));
            }

            // Every value below is read-only text. Each Single() call throws unless exactly one
            // attribute has that name.
            tabVM.DatabaseUnit = unit.DatabaseUnit;

            // Each reading takes the first converted value and adds its unit as text, e.g. a
            // stored 230 becomes "230 volts".
            tabVM.L1MaxVoltage = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogPhaseAMaxVoltage")
                                        .Single()))[0] + " volts";
            tabVM.L2MaxVoltage = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogPhaseBMaxVoltage")
                                        .Single()))[0] + " volts";
            tabVM.L3MaxVoltage = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogPhaseCMaxVoltage")
                                        .Single()))[0] + " volts";
            tabVM.MinOperatingTemp = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogMinOperatingTemp")
                                        .Single()))[0] + "°C";
            tabVM.MaxOperatingTemp = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogMaxOperatingTemp")
                                        .Single()))[0] + "°C";
            // Appending "" only turns the count into a string, with no unit.
            tabVM.MainsFailureCount = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogMainsFailureCount")
                                        .Single()))[0] + "";
            tabVM.L1TimeOperatingWithLoss = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogOpTimeWithPhaseALoss")
                                        .Single()))[0] + " s";
            tabVM.L2TimeOperatingWithLoss = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogOpTimeWithPhaseBLoss")
                                        .Single()))[0] + " s";
            tabVM.L3TimeOperatingWithLoss = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogOpTimeWithPhaseCLoss")
                                        .Single()))[0] + " s";
            tabVM.TimeAbove50Deg = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogTimeAbove50Degrees")
                                        .Single()))[0] + " s";
            tabVM.TimeAbove60Deg = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogTimeAbove60Degrees")
                                        .Single()))[0] + " s";
            tabVM.TimeAbove70Deg = ((List<object>)intConvert.ConvertToUI(
                                    unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogTimeAbove70Degrees")
                                        .Single()))[0] + " s";
            // Run times use the raw integer through SecondsToPrettyTime instead of the int
            // converter.
            var totalRunTime = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogTotalRunTime").Single();
            tabVM.TotalRunTime = SecondsToPrettyTime(totalRunTime.ValuesAsInt);
            var curRunTime = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogCurrentRunTime").Single();
            tabVM.CurrentRunTime = SecondsToPrettyTime(curRunTime.ValuesAsInt);
            var lastRunTime = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogLastRunTime").Single();
            tabVM.LastRunTime = SecondsToPrettyTime(lastRunTime.ValuesAsInt);
            tabVM.ResetCount = ((List<object>)intConvert.ConvertToUI(
                                unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogResetCount")
                                    .Single()))[0] + "";
            tabVM.StackOverflowCount = ((List<object>)intConvert.ConvertToUI(
                                unit.PPAttributes.Where(ppAtt => ppAtt.Name == "LogStackOverflowCount")
                                    .Single()))[0] + "";

        }

        /// <summary>
        /// Starts at the largest nonzero unit and shows at most three units in a row, including
        /// zeros once started. For example, 694861 gives weeks 1, days 1, hours 1, minutes 1 and
        /// seconds 1, but output stops after three units: "1 weeks, 1 days, 1 hours". 3725 gives "1
        /// hours, 2 minutes, 5 seconds". Zero or negative input leaves every unit at or below zero
        /// and returns an empty string.
        /// </summary>
        static string SecondsToPrettyTime(int totalSeconds)
        {
            // Each modulo strips the larger units, e.g. 90061 % 86400 = 3661, which gives hours =
            // 1.
            int seconds = totalSeconds % 60;
            int minutes = (totalSeconds % 3600) / 60;
            int hours = (totalSeconds % 86400) / 3600;
            int days = (totalSeconds % 604800) / 86400;
            int weeks = totalSeconds / 604800;
            StringBuilder builder = new StringBuilder();
            int num = 0;
            if (weeks > 0)
            {
                builder.Append(weeks + " weeks");
                num++;
            }
            // Once a larger unit has been written, every smaller one is shown even when zero, e.g.
            // 604800 gives "1 weeks, 0 days, 0 hours".
            if ((days > 0) || (num > 0))
            {
                if (num > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(days + " days");
                num++;
            }
            if ((hours > 0) || (num > 0))
            {
                if (num > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(hours + " hours");
                num++;
            }
            // After three units have been counted, minutes and seconds are dropped.
            if (num < 3)
            {
                if ((minutes > 0) || (num > 0))
                {
                    if (num > 0)
                    {
                        builder.Append(", ");
                    }
                    builder.Append(minutes + " minutes");
                    num++;
                }
            }
            if (num < 3)
            {
                if ((seconds > 0) || (num > 0))
                {
                    if (num > 0)
                    {
                        builder.Append(", ");
                    }
                    builder.Append(seconds + " seconds");
                }
            }
            return builder.ToString();
        }

        public static void ToModelDiagnosticTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmkey)
        {
            // The tab has no ToModel method because the data will not be modified. 
            // But if it was necessary, here would be the method
        }

        #endregion

        #region Channels Tab Mappers
        /// <summary>
        /// Pairs the channels from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping ChannelsTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelChannelsTabMapper, ToModelChannelsTabMapper, vmKey);
        }

        /// <summary>
        /// Returns without touching the dictionary when the unit or its network is null. The
        /// scenes, special scenes and recovery mappers read this tab's view model, so it is
        /// normally loaded before them.
        /// </summary>
        public static void FromModelChannelsTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (unit == null || unit.Network == null)
            {
                return;
            }

            ChannelsTabVM channelTabVM = dictionary.ContainsKey(vmKey) ?
                                 (ChannelsTabVM)dictionary[vmKey].Value :
                                 new ChannelsTabVM(PelreNex12Conf.Ins(), unit,
                                    dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps);

            // The handle is set only when "Controller" holds an ArcDimmerUnitController. Otherwise
            // a reused view model keeps its previous handle.
            var controller = dictionary["Controller"].Value as ArcDimmerUnitController;
            if (controller != null)
                channelTabVM.MainWinHnd = controller.DelphiWindHandler;


            // Runs after MainWinHnd is set, so Model2VM sees the current handle.
            channelTabVM.Model2VM();

            foreach (var channelViewModel in channelTabVM.ChannelColl)
            {
                // Any earlier subscription is removed first, so a channel row reused from an
                // existing view model keeps a single subscription.
                channelViewModel.ChannelGroupSelectionChangedHandler -= OnChannelGroupSelectionChanged;
                channelViewModel.ChannelGroupSelectionChangedHandler += OnChannelGroupSelectionChanged;
            }

            // Registers the channels view model with the dictionary under the name "Applications",
            // typed as CBusApplication.
            dictionary.Register<CBusApplication>("Applications", channelTabVM);

            // A new wrapper is stored on every call.
            dictionary[vmKey] = new NotifyingObject(channelTabVM);
        }

        /// <summary>
        /// Special scenes are updated before the loading and StopEvent checks, so they receive
        /// every group change. The scenes tab receives a change only outside data loading, only
        /// while the row's parent view model has StopEvent cleared, and only if the user does not
        /// reject it.
        /// </summary>
        private static void OnChannelGroupSelectionChanged(object sender, PropertyChangedEventArgsWithValue<OutputChannelGroupInfo> e)
        {
            if (_dict == null)
                return;

            var channelObj = sender as ChannelOutPutRow;
            if (channelObj == null)
                return;

            // Indexing "SpecialScenesTab" and "ScenesTab" requires both keys to be present once a
            // group change fires.
            var specialScenesVM = _dict["SpecialScenesTab"].Value as SpecialScenesTabVM;
            if (specialScenesVM != null)
                specialScenesVM.AcceptPropertyChange(sender, e);

            // "LoadingData" must hold a bool, because it is unboxed directly.
            bool loadingData = (bool)_dict["LoadingData"].Value;
            if (loadingData || channelObj.ParentVM.StopEvent)
                return;

            var scenesTabVM = _dict["ScenesTab"].Value as ScenesTabVM;
            if (scenesTabVM != null)
            {
                var acceptChangeFlag = true;

                // A confirmation is asked only when the scenes view model reports that scene
                // contents use the old group and would be removed.
                if (scenesTabVM.NeedDeleteSceneComponent(e))
                {
                    var message = "Are you sure you want to change this Channel's C-Bus Group assignment? \nThere are Scenes with contents using this C-Bus Group which will be removed";
                    var result = ConfirmDialog.Show(21030,
                                                    message,
                                                    (_dict["Controller"].Value as ArcDimmerUnitController).DelphiWindHandler);

                    // On No, the old group is reselected through a dispatcher callback queued with
                    // BeginInvoke, which runs after this handler returns. acceptChangeFlag keeps
                    // the scenes tab from taking the rejected change.
                    if (result == System.Windows.MessageBoxResult.No)
                    {
                        channelObj.ChannelGroupSelectionChangedHandler -= OnChannelGroupSelectionChanged;
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                            {
                                channelObj.CBusGroupColl.Select(e.OldValue.Group);
                            }));
                        channelObj.ChannelGroupSelectionChangedHandler += OnChannelGroupSelectionChanged;

                        acceptChangeFlag = false;
                    }
                }

                if (acceptChangeFlag)
                    scenesTabVM.AcceptPropertyChange(sender, e);
            }
        }

        /// <summary>
        /// Reads the fixed key "ChannelsTab" and ignores vmKey. Every per-channel list is ordered
        /// by ChannelNo before it is written, so index k in each attribute belongs to the channel
        /// with the k-th smallest number, whatever the collection order.
        /// </summary>
        public static void ToModelChannelsTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            var conversionList = PPAttributeConverter.GetIntConverter();

            var channelsVM = (ChannelsTabVM)dictionary["ChannelsTab"].Value;

            var channelsColl = channelsVM.ChannelColl;

            // Assign the channel names
            PelreNexConf conf = PelreNex12Conf.Ins();
            // For i from 1 to the configured channel count, "Channel{i}Name" gets the name of the
            // row whose ChannelNo is i. Single() throws unless exactly one row has that number and
            // exactly one attribute has that name.
            for (int i = 1; i <= conf.GetChannleNum(); i++)
            {
                unit.PPAttributes.Where(ppAtt => ppAtt.Name == "Channel" + i + "Name").Single().Value =
                    channelsColl.Where(a => a.ChannelNo == i).Select(a => a.ChannelName).Single();
            }

            // Convert the list into a list of CBusGroup items
            var channelGroupOrder = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => c.CBusGroupColl.ItemSelected).ToList();
            // A channel with no group selected keeps its index and is stored as the unused address,
            // so later channels' groups stay at their own indices in "ChannelOutputGroups".
            var channelGroupOrderCBusGroup = channelGroupOrder.Select(grp => (object)(grp == null ? PelreNexConst.GetInstance().UnusedAddrInt.ToString() : grp.Item.Address)).ToList();
            // Modify the channel groups
            var channelGroups = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "ChannelOutputGroups").Single();
            conversionList.ConvertToModel(channelGroupOrderCBusGroup, channelGroups);

            // Curve, fan kickstart, min, max, RMS voltage and turn-on threshold selectors read
            // ItemSelected with no null fallback, so each channel needs a selection in each of
            // them.
            var channelCurvesOrder = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => (object)c.DimmingCurveColl.ItemSelected.Item).ToList();
            var channelCurves = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "DimmingCurve").Single();
            conversionList.ConvertToModel(channelCurvesOrder, channelCurves);

            // Modify fan kickstart times
            var fanKickstartOrder = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => (object)c.FanKSTimeColl.ItemSelected.Item).ToList();
            var fanKickstart = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "FanKickstartTime").Single();
            conversionList.ConvertToModel(fanKickstartOrder, fanKickstart);

            // Modify the min and max
            var minDimLevelOrder = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => (object)MVVMBase.ConversionHelper.PercentageToLevel(c.MinColl.ItemSelected.Item)).ToList();
            var minDimLevel = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "MinDimmingLevel").Single();
            conversionList.ConvertToModel(minDimLevelOrder, minDimLevel);

            var maxDimLevelOrder = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => (object)MVVMBase.ConversionHelper.PercentageToLevel(c.MaxColl.ItemSelected.Item)).ToList();
            var maxDimLevel = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "MaxDimmingLevel").Single();
            conversionList.ConvertToModel(maxDimLevelOrder, maxDimLevel);


            // Change the Nominal Line Voltage
            var nominalLineVoltageAtt = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "NominalLineVoltage").Single();
            // The nominal voltage is a single value, wrapped in a one-item list for the converter.
            conversionList.ConvertToModel(new List<Object> { channelsVM.NormalRMSLineVoltSelected }, nominalLineVoltageAtt);


            // Each channel's RMS voltage is turned into a level relative to the nominal voltage
            // selected just above, so the two attributes are written from the same selection.
            var chanlLevelOrder = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => (object)MVVMBase.ConversionHelper.RMSVoltageToLevel(channelsVM.NormalRMSLineVoltSelected, c.RMSVoltageColl.ItemSelected.Item)).ToList();
            var channelMaxLevelA = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "ChannelMaxLevelA").Single();
            conversionList.ConvertToModel(chanlLevelOrder, channelMaxLevelA);

            // Convert the TOTV list into TOT list (In percentage)
            var totTimeLevelList = channelsColl.Select(dinChannel => dinChannel).OrderBy(dinChannel => dinChannel.ChannelNo).Select(c => (object)MVVMBase.ConversionHelper.PercentageToLevel(c.TOTColl.ItemSelected.Item)).ToList();
            var turnOnThreshold = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "TurnOnThreshold").Single();
            conversionList.ConvertToModel(totTimeLevelList, turnOnThreshold);

            // X Axis Curve A
            var curveAXAtt = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "DimmingCurveAX").Single();
            // Y Axis Curve A
            var curveAYAtt = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "DimmingCurveAY").Single();
            // The curve points are split into parallel X and Y lists in collection order, so index
            // k of "DimmingCurveAX" pairs with index k of "DimmingCurveAY".
            List<int> curveAX = new List<int>();
            List<int> curveAY = new List<int>();
            foreach (var kpPairXY in channelsVM.EditCurveAVM.DimmingPointColl)
            {
                curveAX.Add(kpPairXY.X);
                curveAY.Add(kpPairXY.Y);
            }

            conversionList.ConvertToModel(curveAX, curveAXAtt);
            conversionList.ConvertToModel(curveAY, curveAYAtt);


            // X Axis Curve B
            var curveBXAtt = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "DimmingCurveBX").Single();
            // Y Axis Curve B
            var curveBYAtt = unit.PPAttributes.Where(ppAtt => ppAtt.Name == "DimmingCurveBY").Single();
            // Curve B is split the same way as curve A, into "DimmingCurveBX" and
            // "DimmingCurveBY".
            List<int> curveBX = new List<int>();
            List<int> curveBY = new List<int>();
            foreach (var kpPairXY in channelsVM.EditCurveBVM.DimmingPointColl)
            {
                curveBX.Add(kpPairXY.X);
                curveBY.Add(kpPairXY.Y);
            }

            conversionList.ConvertToModel(curveBX, curveBXAtt);
            conversionList.ConvertToModel(curveBY, curveBYAtt);
        }

        #endregion

        #region DMX Tab Mappers

        /// <summary>
        /// Pairs the DMX from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping DMXTabMapperLoader(string vmKey)
        {
            return new ViewModelMapping(FromModeleDMXMapper, ToModelDMXMapper, vmKey);
        }

        /// <summary>
        /// A unit that is not an ArcDimmerUnit passes null to a new DMXTabVM through the as cast. A
        /// missing controller gives IntPtr.Zero as the handle.
        /// </summary>
        public static void FromModeleDMXMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            var controller = dictionary["Controller"].Value as ArcDimmerUnitController;
            var delphiWinHandler = controller == null ? IntPtr.Zero : controller.DelphiWindHandler;

            DMXTabVM dmxVM = dictionary.ContainsKey(vmKey) ?
                    (DMXTabVM)dictionary[vmKey].Value : new DMXTabVM(PelreNex12Conf.Ins(), unit as ArcDimmerUnit,
                        dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps, delphiWinHandler);

            dmxVM.Model2VM();

            // The entry is added only when missing, so a reused view model keeps its wrapper.
            if (!dictionary.ContainsKey(vmKey))
                dictionary.Add(vmKey, new NotifyingObject(dmxVM));

        }

        /// <summary>
        /// Throws when the tab was never loaded, and does nothing when the entry holds another
        /// type.
        /// </summary>
        public static void ToModelDMXMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (!dictionary.ContainsKey(vmKey))
                throw new System.IO.InvalidDataException("Cannot save C-Bus Disable data!!");

            DMXTabVM dmxVM = dictionary[vmKey].Value as DMXTabVM;
            if (dmxVM == null)
                return;

            dmxVM.VM2Model();
        }

        #endregion

        #region SpecialScenes Tab

        /// <summary>
        /// Pairs the special scenes from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping SpecialScenesTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelSpacialScenesTabMapper, ToModelSpecialScenesMapper, vmKey);
        }

        /// <summary>
        /// Returns without touching the dictionary when the unit or its network is null. It needs
        /// "ChannelsTab" loaded first for the group names.
        /// </summary>
        public static void FromModelSpacialScenesTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (unit == null || unit.Network == null)
                return;

            SpecialScenesTabVM specialsVM = dictionary.ContainsKey(vmKey) ?
                    (SpecialScenesTabVM)dictionary[vmKey].Value : new SpecialScenesTabVM(PelreNex12Conf.Ins(), unit,
                        dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps);

            ObservableCollection<ChannelOutPutRow> channels = ((ChannelsTabVM)dictionary["ChannelsTab"].Value).ChannelColl;
            // GroupNameMap is keyed by channel number starting at 1, e.g. the row at index 0 is
            // stored under key 1. It is filled before Model2VM runs.
            for (int i = 1; i <= channels.Count; i++)
            {
                ChannelOutPutRow channel = channels[i - 1];
                // A channel with no selected group leaves its map entry unchanged.
                if (channel != null && channel.CBusGroupColl != null && channel.CBusGroupColl.ItemSelected != null)
                {
                    specialsVM.GroupNameMap[i] = channel.CBusGroupColl.ItemSelected.Name;
                }
            }

            specialsVM.Model2VM();

            if (!dictionary.ContainsKey(vmKey))
                dictionary.Add(vmKey, new NotifyingObject(specialsVM));

        }

        /// <summary>
        /// Does nothing when the tab was never loaded or the entry holds another type.
        /// </summary>
        public static void ToModelSpecialScenesMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            if (!dictionary.ContainsKey(vmKey))
                return;

            SpecialScenesTabVM specialsVM = dictionary[vmKey].Value as SpecialScenesTabVM;
            if (specialsVM == null)
                return;

            specialsVM.VM2Model();

        }

        #endregion

        #region Status Tab Mappers
        /// <summary>
        /// Loader for the status tab mapper
        /// </summary>
        /// <param name="vmKey">Key of the view model</param>
        /// <returns>Mapping to assign to the loader/saver</returns>
        public static ViewModelMapping StatusTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelStatusTabMapper, ToModelStatusTabMapper, vmKey);
        }

        /// <summary>
        /// Mapper from the model to the VM
        /// </summary>
        /// <param name="dictionary">Dictionary that is being used to integrate the unit</param>
        /// <param name="unit">Unit to convert</param>
        /// <param name="vmkey">VM key of the unit</param>
        private static void FromModelStatusTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmkey)
        {
            // Each converter maps raw status text to a UI value. The yes/no results are coalesced
            // to false below, so a null result shows as inactive.
            Func<string, object> toUIYesNo = ConverterDelegates.ToUIYesNoToBoolConverterDelegate;
            Func<String, object> toUIChMode = ConverterDelegates.ToUIChannelModeConverterDelegate;
            Func<String, object> toUIChError = ConverterDelegates.ToUIErrorStatusConverterDelegate;

            StatusTabVM tabVM;

            // If it was already created in other tab we only have to modify the UI elements
            if (dictionary.ContainsKey(vmkey))
            {
                tabVM = (StatusTabVM)dictionary[vmkey].Value;
            }
            else
            {
                // This tab is responsible of creating the view model for this tab
                tabVM = new StatusTabVM();

                dictionary.Add(vmkey, new NotifyingObject(tabVM));
            }

            // Direct cast: status mapping only works for ArcDimmerUnit models.
            var pelreNex = (ArcDimmerUnit)unit;

            tabVM.DatabaseUnit = pelreNex.DatabaseUnit;
            // Integrate the network voltage
            tabVM.CBusVoltage = pelreNex.NetVoltage;

            // Integrate the Line Mains present
            tabVM.LineMainsPresent = (bool)(toUIYesNo(pelreNex.MainsPresent) ?? false);


            // Integrate the LearnModeActive
            tabVM.LearnModeActive = (bool)(toUIYesNo(pelreNex.LearnActive) ?? false);


            // Integrate the ClockGenActive
            tabVM.ClockGenActive = (bool)(toUIYesNo(pelreNex.ClockGenActive) ?? false);

            // Integrate the BurdenActive
            tabVM.BurdenActive = (bool)(toUIYesNo(pelreNex.BurdenActive) ?? false);


            // Integrate the RemoteOnActive
            tabVM.RemoteOnActive = (bool)(toUIYesNo(pelreNex.RemoteOnActive) ?? false);


            // Integrate the RemoteOffActive
            tabVM.RemoteOffActive = (bool)(toUIYesNo(pelreNex.RemoteOffActive) ?? false);


            // Integrate the LocalToggleActive
            tabVM.LocalToggleActive = (bool)(toUIYesNo(pelreNex.LocalToggleActive) ?? false);


            // Integrate the Aux1Active
            tabVM.Aux1Active = (bool)(toUIYesNo(pelreNex.DCPPanic1InputActive) ?? false);
            // Integrate the Aux2Active
            tabVM.Aux2Active = (bool)(toUIYesNo(pelreNex.DCPPanic2InputActive) ?? false);
            // Integrate the Aux3Active
            tabVM.Aux3Active = (bool)(toUIYesNo(pelreNex.DCPPanic3InputActive) ?? false);
            // Integrate the Aux4Active
            tabVM.Aux4Active = (bool)(toUIYesNo(pelreNex.DCPBackupGenActive) ?? false);
            // Integrate the HalogenCleanModeActive
            tabVM.HalogenCleanModeActive = (bool)(toUIYesNo(pelreNex.DCPHalogenCleanupActive) ?? false);


            // Integrate channel mode

            foreach (CBusBaseChannel channel in pelreNex.Channels)
            {
                int chNumber;
                // A channel number that does not parse leaves chNumber at 0.
                int.TryParse(channel.ChannelNumber, out chNumber);
                var entChErr = new ChannelErrorState
                {
                    ChannelMode = toUIChMode.Invoke(channel.ChannelMode) as string,
                    ChannelNumber = chNumber,
                    ControlMode = channel.ControlMode,
                    ErrorState = toUIChError.Invoke(channel.ErrorState) as string,

                };

                // Existing entries with the same number are removed before adding, so repeated
                // loads do not duplicate rows. Channels whose numbers do not parse all share 0 and
                // replace one another, leaving only the last.
                var removeCollection = tabVM.ChannelErrorStates.Where(es => es.ChannelNumber == chNumber).ToList();
                foreach (var toRemove in removeCollection)
                    tabVM.ChannelErrorStates.Remove(toRemove);

                tabVM.ChannelErrorStates.Add(entChErr);
            }

        }

        /// <summary>
        /// Mapper from the VM to the model
        /// </summary>
        /// <param name="dictionary">Dictionary that is being used to save the unit</param>
        /// <param name="unit">Unit to convert</param>
        /// <param name="vmkey">VM key of the unit</param>
        private static void ToModelStatusTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmkey)
        {
            // The tab has no ToModel method because the data will not be modified. 
            // But if it was necessary, here would be the method
        }

        #endregion

        #region Unit Identification Mappers

        /// <summary>
        /// Pairs the unit identification from-model and to-model mappers under vmKey.
        /// </summary>
        public static ViewModelMapping UnitIdentificationTabMapperLoader(String vmKey)
        {
            return new ViewModelMapping(FromModelUnitIDTabMapper, ToModelUnitIDTabMapper, vmKey);
        }

        public static void FromModelUnitIDTabMapper(NotifyingDictionary dictionary, CBusBaseModel unit, string vmKey)
        {
            // This is the only place _dict is set, so the event handlers stay inactive until this
            // mapper has run for the current dictionary.
            _dict = dictionary;

            // Only a new view model needs "DelphiHost". A reused one is refreshed by Model2VM
            // below.
            UnitIdentificationTabVM unitIDVM = dictionary.ContainsKey(vmKey) ? (UnitIdentificationTabVM)dictionary[vmKey].Value :
                                          new UnitIdentificationTabVM(unit, dictionary["DelphiHost"].Value as HydraCommon.ICBusNetworkGlobalDelphiPopUps);


            unitIDVM.Model2VM();

            if (!dictionary.ContainsKey(vmKey))
                dictionary[vmKey] = new NotifyingObject(unitIDVM);

            // Any earlier subscription is removed first, so a view model reused from the
            // dictionary keeps a single subscription.
            unitIDVM.PrimAppChangeHandler -= PrimAppChangeHandler;
            unitIDVM.PrimAppChangeHandler += PrimAppChangeHandler;

        }

        /// <summary>
        /// On a primary application change outside data loading, it first asks whether missing
        /// C-Bus objects should be created. It then passes the change to the channels view model
        /// and then to the scenes view model. Nothing happens without a "ChannelsTab" entry holding
        /// a ChannelsTabVM.
        /// </summary>
        private static void PrimAppChangeHandler(object sender, PropertyChangedEventArgsWithValue<PrimAppInfo> e)
        {
            if (_dict == null)
                return;

            var loadingData = (bool)_dict["LoadingData"].Value;
            if (loadingData)
                return;

            if (_dict.ContainsKey("ChannelsTab"))
            {
                var channelVM = _dict["ChannelsTab"].Value as ChannelsTabVM;
                if (channelVM != null)
                {
                    // If needed create all the C-Bus objects for the selected application
                    if (channelVM.NeedCreateCBusObj(e))
                    {
                        var message = "Some groups do not exists on application '" + e.NewValue.App.TagName + "'.\nDo you want to create the missing groups";
                        var result = ConfirmDialog.Show(1044,
                                                        message,
                                                        (_dict["Controller"].Value as ArcDimmerUnitController).DelphiWindHandler);

                        // AutoCreate is set only when the dialog was shown, and only a Yes answer
                        // makes it true.
                        e.NewValue.AutoCreate = result == System.Windows.MessageBoxResult.Yes;
                    }

                    // StopEvent is raised only while the channels view model applies the change,
                    // so the group changes this causes still reach special scenes but are not
                    // passed to the scenes tab by OnChannelGroupSelectionChanged. The scenes tab
                    // gets the application change directly just below.
                    channelVM.StopEvent = true;
                    channelVM.AcceptPropertyChange(sender, e);
                    channelVM.StopEvent = false;

                    ScenesTabVM scenesVM = null;
                    if (_dict.ContainsKey("ScenesTab"))
                    {
                        scenesVM = _dict["ScenesTab"].Value as ScenesTabVM;
                    }

                    if (scenesVM != null)
                    {
                        scenesVM.AcceptPropertyChange(e);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the fixed key "UnitIdentificationTab" and ignores vmKey. It writes identity fields
        /// and the "Application" attribute back to the unit.
        /// </summary>
        public static void ToModelUnitIDTabMapper(Dictionary<string, NotifyingObject> dictionary, CBusBaseModel unit, string vmKey)
        {
            var unitID = (UnitIdentificationTabVM)dictionary["UnitIdentificationTab"].Value;

            unit.FormattedSerialNumber = unitID.SerialNumber;
            unit.CatalogNumber = unitID.CatalogNumber;
            unit.UnitName = unitID.PartName;
            // Stores the selected application's address, or an empty string when no primary
            // application is selected.
            PPAttibuteHelper.ConvertToModel(PPAttibuteHelper.GetByName(unit.PPAttributes, "Application")
                                            , unitID.PrimaryAppColl.ItemSelected == null ? "" : unitID.PrimaryAppColl.ItemSelected.Item.Address);
            unit.TagName = unitID.TagName;
            unit.Description = unitID.Notes;
        }

        #endregion
    }
}
