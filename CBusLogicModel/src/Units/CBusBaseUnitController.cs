using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;


using RemObjects.Hydra.CrossPlatform;
using HydraCommon;

using CBusLogicModel.Interface;
using CBusLogicModel.Utilities;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CustomAttributes;




namespace CBusLogicModel.Units
{
    /// <summary>
    /// Drives loading, saving and syncing of one unit through the UI. The parameterless constructor
    /// leaves UI, Unit and Network null, so they must be set before any method runs.
    /// </summary>
    public class CBusBaseUnitController
    {
        #region public properties
        public IntPtr DelphiWindHandler
        {
            get;
            set;
        }
        public CBusBaseGOC2 Unit
        {
            get;
            set;
        }
        public CBusNetwork Network
        {
            get;
            set;
        }
        public IUserInterface UI
        {
            get;
            set;
        }
        public IHYCrossPlatformHost DelphiInterface
        {
            get;
            set;
        }
        public ISaveUnitPromptResult SaveDialogResult;
        #endregion

        #region constructors
        public CBusBaseUnitController(IUserInterface ui, CBusBaseGOC2 unit, CBusNetwork network)
        {
            this.UI = ui;
            this.Unit = unit;
            this.Network = network;
        }

        public CBusBaseUnitController()
        {
            this.UI = null;
            this.Unit = null;
            this.Network = null;
        }
        #endregion

        #region public methods

        /// <summary>
        /// fromDb only changes the progress title. Unit.LoadUnit is called the same way either way.
        /// </summary>
        public void LoadUnit(bool fromDb = true)
        {
            var barTitle = new System.Text.StringBuilder("Loading Unit Data from ");

            if (fromDb)
            {
                barTitle.Append("Database...");
            }
            else
            {
                barTitle.Append("Network...");
            }

            UI.StartTimeConsumingWork(barTitle.ToString(),
                () =>
                    Unit.LoadUnit(),
                    ref Unit.ReportProgress);
        }

        /// <summary>
        /// Always passes false and an empty list as the third and fourth arguments.
        /// </summary>
        private bool SaveUnit(bool dbSave, bool nwSave, bool saveEntireUnit)
        {
            return Unit.SaveUnit(dbSave, nwSave, false, new List<string>(new string[] { }), saveEntireUnit);
        }

        public delegate void CallBack();

        /// <summary>
        /// Display the prompt dialog for save changes, then start the save action.
        /// If the user terminate the operation by clicking on cancel, then return false. Else return true till the end
        /// of the save action, then check the result of the save action to return true or false
        /// </summary>
        /// <returns>
        /// Return false if the user terminate the prompt dialog or the network/database save failed. Else return true if the user
        /// select the save to network or database option and the process go smoothly
        /// </returns>
        public bool SaveUnit()
        {
            bool result = false;
            SaveDialogResult = UI.SaveUnitPrompt();
            if (SaveDialogResult.Save == true)
            {

                // If DelphiInterface does not implement ICBusNetworkGlobalDelphiFunctions, this
                // returns false after the prompt, before anything is saved.
                var gf = (DelphiInterface as ICBusNetworkGlobalDelphiFunctions);

                if (gf == null)
                    return false;

                if (SaveDialogResult.SaveToDatabase == true)
                {
                    // The database record is added before the save work starts, whatever the
                    // outcome of the save.
                    gf.AddDelphiDBUnit(Unit.Network.ProjectName, Unit.StrNetworkAddress, Unit.UnitType, Unit.FirmwareVersion, Unit.SerialNumber, Unit.CatalogNumber, Unit.StrUnitAddress, Unit.TagName, Unit.Description);
                }

                UI.FlushData();

                // An entire-unit save is requested only when saving to the network too. A
                // database-only save never saves the entire unit.
                result = UI.StartTimeConsumingWork("Saving Unit Data...",
                       () =>
                           SaveUnit(SaveDialogResult.SaveToDatabase, SaveDialogResult.SaveToNetwork, SaveDialogResult.SaveToNetwork && SaveDialogResult.SaveEntireUnit), ref Unit.ReportProgress);

                // The syncs and the list refresh run even when the save returned false. result
                // only reflects the save itself.
                Unit.DoPSync();
                Unit.DoQSync();

                gf.RefreshUnitsList(Unit.Network.ProjectName, Unit.StrNetworkAddress, Unit.StrUnitAddress, Unit.DatabaseUnit, SaveDialogResult.SaveToDatabase,SaveDialogResult.SaveToNetwork); //refresh the new tag name in delphi's tree view
            }
            return result;
        }

        public bool ResetUnit()
        {
            return Unit.PpResetToDefaults();
        }

        public void UpdatePSyncData(CallBack callback)
        {
            Unit.DoPSync();

            // Properties come from the runtime type, so NWLoad properties of subclasses are
            // included. Each one is assigned the string read for its name, so a non-string NWLoad
            // property makes SetValue throw.
            var properties = from p in Unit.GetType().GetProperties()
                             where p.GetCustomAttributes(
                                 typeof(NWLoadAttribute), true
                             ).Length != 0
                             select p;

            foreach (var property in properties)
            {
                string propertyValue = Unit.GetParameterFromCGate(property.Name, false);

                property.SetValue(Unit, propertyValue, null);
            }

            // Runs only after every property has been set. An exception in the loop means it never
            // runs.
            callback();
        }
        #endregion
    }
}
