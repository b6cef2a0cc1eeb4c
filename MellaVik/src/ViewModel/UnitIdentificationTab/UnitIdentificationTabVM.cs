/*
 * Edits a unit's identification fields. Model2VM copies the serial, catalogue number, name, tag
 * and description into bound properties and selects the unit's primary application in
 * PrimaryAppColl. VM2Model writes them back and stores the selected application's address in the
 * "Application" PP attribute. Choosing another application in the combo raises
 * PrimAppChangeHandler with the old and new choices wrapped in PrimAppInfo. Both transfers return
 * at once when Unit is null.
 */
using System.Collections.Generic;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units;
using HydraCommon;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;

namespace MellaVik.ViewModel.UnitIdentificationTab
{
    /// <summary>
    /// The primary application chosen on the unit identification tab, passed to the tabs that follow it.
    /// </summary>
    public class PrimAppInfo
    {
        /// <summary>
        /// Null when nothing was selected on that side of the change, for example on the first
        /// selection or after clearing.
        /// </summary>
        public CBusApplication App { get; set; }
        /// <summary>
        /// This tab never sets AutoCreate, so it stays false in every PrimAppInfo raised here.
        /// </summary>
        public bool AutoCreate { get; set; }
    }

    /// <summary>
    /// Unit identification tab: serial and catalogue numbers, part name, tag name, notes and the
    /// primary application (PP "Application").
    /// </summary>
    public class UnitIdentificationTabVM : DimarVMBase
    {
        private string _serialNumber;
        private string _catalogNumber;
        private string _partName;
        private string _tagName;
        private string _notes;

        /// <summary>
        /// Raised from OnPrimaryAppSelected, so listeners see every selection change the combo
        /// reports.
        /// </summary>
        public event PropertyChangedWithValueEventHandler<PrimAppInfo> PrimAppChangeHandler;

        public CBusApplicationVM PrimaryAppColl { get; private set; }

        public UnitIdentificationTabVM(PelreNexConf conf, CBusBaseModel unit, ICBusNetworkGlobalDelphiFunctions delphiInterface)
        {
            Conf = conf;
            Unit = unit;
            // A null unit gives the combo a null network rather than failing here.
            PrimaryAppColl = new CBusApplicationVM(unit == null ? null : unit.Network, delphiInterface);
            // Subscribed once for the combo's lifetime; no unsubscribe exists in this class.
            PrimaryAppColl.SelectItemHandler += OnPrimaryAppSelected;
        }

        public string SerialNumber { get { return _serialNumber; } set { SetProperty(ref _serialNumber, value, () => SerialNumber); } }
        public string CatalogNumber { get { return _catalogNumber; } set { SetProperty(ref _catalogNumber, value, () => CatalogNumber); } }
        public string PartName { get { return _partName; } set { SetProperty(ref _partName, value, () => PartName); } }
        public string TagName { get { return _tagName; } set { SetProperty(ref _tagName, value, () => TagName); } }
        public string Notes { get { return _notes; } set { SetProperty(ref _notes, value, () => Notes); } }

        private void OnPrimaryAppSelected(object sender, PropertyChangedEventArgsWithValue<ComboItem<CBusApplication, string>> e)
        {
            // The property name comes from PelreNexGlobalName. Each side is null-checked, so a
            // missing old or new item is passed on as App = null.
            OnPropertyChangedWithValue(PrimAppChangeHandler, PelreNexGlobalName.GetInstance().CBusPrimaryApplication,
                new PrimAppInfo { App = e.OldValue == null ? null : e.OldValue.Item },
                new PrimAppInfo { App = e.NewValue == null ? null : e.NewValue.Item });
        }

        public void Model2VM()
        {
            if (Unit == null) return;
            SerialNumber = Unit.FormattedSerialNumber;
            CatalogNumber = Unit.CatalogNumber;
            PartName = Unit.UnitName;
            TagName = Unit.TagName;
            Notes = Unit.Description;
            // The combo's items are reloaded before selecting, so the unit's primary application
            // can be found among the current entries.
            PrimaryAppColl.RefreshDataSource(false);
            // When the unit has no primary application, no Select call is made.
            CBusApplication primary = Unit.GetPrimaryApp(PrimaryAppColl.DelphiInterface, true);
            if (primary != null)
            {
                PrimaryAppColl.Select(primary.AddressAsInt, false);
            }
        }

        public void VM2Model()
        {
            if (Unit == null) return;
            Unit.FormattedSerialNumber = SerialNumber;
            Unit.CatalogNumber = CatalogNumber;
            Unit.UnitName = PartName;
            // With no selection the attribute is written as an empty string; otherwise the address
            // is written through SetSingleHexValue.
            CBusApplication app = PrimaryAppColl.GetSelected();
            if (app == null)
                PPListHelpUtility.SetSingleStrValue(Unit.PPAttributes, "Application", "");
            else
                PPListHelpUtility.SetSingleHexValue(Unit.PPAttributes, "Application", app.AddressAsInt);
            // PartName went to Unit.UnitName above; the tag and notes are written last, after the
            // Application attribute.
            Unit.TagName = TagName;
            Unit.Description = Notes;
        }
    }
}
