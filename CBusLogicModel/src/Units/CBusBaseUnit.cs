/*
 * Models one C-Bus unit, either as a database entry or as a live unit on the network, and moves
 * its programmable parameters between this object and C-Gate through CGateCommunicatorFactory.
 * Parameters are held as named PPAttribute entries, while a few identity values are plain
 * properties whose DBLoad, NWLoad and DBSave attributes let SetProperties and GetProperties pick
 * them out. LoadUnit fetches the values, fills PPAttributes through ReadPPData, then calls
 * AfterLoadPPData to build the application lists and CreateUnitLogic to build UnitLogic. SaveUnit
 * divides PPAttributes into database and network dictionaries. When a subclass turns on CRC
 * checking and a UnitSpec is loaded, SaveUnit also recomputes the CRC parameters and leaves out
 * parameters whose network CRC already matches.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Xml.Linq;
using CBusLogicModel.CBusObjects;

using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Utilities;
using System.Windows.Forms;

using CBusLogicModel.Units.EDLT.Utilities;
using Logger=SharpLogger.Log;
using SharpLogger;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Units;
using System.Diagnostics;
using CBusLogicModel.CBusObjects.BaseObjects;

namespace CBusLogicModel.Units
{
    public partial class CBusBaseUnit : CBusBaseObject
    {
        /// <summary>
        /// Decides database versus network behaviour in UnitName, LoadUnit, SaveUnit, HasSameDbUnit
        /// and HasSameNetworkUnit; only the parameterised constructor sets it.
        /// </summary>
        public bool DatabaseUnit = false;
        /// <summary>
        /// LoadUnit sets this to its own return value, so it stays false until a load has been
        /// attempted and has succeeded.
        /// </summary>
        public bool LoadSucceeded = false;
        /// <summary>
        /// Built by CreateUnitLogic only after a successful LoadUnit, and null before that.
        /// </summary>
        public CBusUnitLogic UnitLogic;
        /// <summary>
        /// Unit specification XML, filled through LoadUnit's out argument. Its Param elements are
        /// searched by their Name, Address, Tag, DefaultValue and BitAddress children. While it is
        /// null, the CRC and bitfield steps of SaveUnit are skipped and ResetToDefaults returns
        /// false.
        /// </summary>
        public XDocument UnitSpec;

        /// <summary>
        /// Passed to every LoadDBUnit and LoadNWUnit call as the spec file to use; subclasses that
        /// load a spec override the empty default.
        /// </summary>
        protected virtual String UnitSpecFileName()
        {
            return String.Empty;
        }
        /// <summary>
        /// Set to true in LoadUnit only for a network unit whose matching database unit loaded
        /// successfully as a CRC baseline, then passed to LoadNWUnit; this class never sets it back
        /// to false.
        /// </summary>
        private bool _readyToUseCRCCheckBytes = false;
     
        /// <summary>
        /// Readonly, assigned only in the parameterised constructor, and part of every C-Gate path
        /// this class builds.
        /// </summary>
        private readonly string _strNetworkAddress = "";
        public readonly string StrProjectName = "";
        private string _strUnitAddress = "";
        /// <summary>
        /// Returned by ToString whenever it is not empty.
        /// </summary>
        public string CBusIdentificationCaption = "";

        public string StrUnitAddress
        {
            get { return _strUnitAddress; }
            set { _strUnitAddress = value; }
        }
        private string _application = "";
        private string _application2 = "";
        private string _description = "";
        private string _firmwareVersion = "";
        private string _firmwareVersion2 = "";
        private string _pSyncTime = "";
        private string _patchVersion = "";
        private string _project = "";
        private string _serialNumber = "";
        private string _shortName = "";
        private string _unitName = "";
        public string UnitOIDAddress = "";
        private string _unitType = "";
        /// <summary>
        /// Holds the delegate to SetProgressHandler that LoadUnit and SaveUnit create before each
        /// network load or save and pass to C-Gate.
        /// </summary>
        private CGateCommunicatorFactory.LoadSaveProgressCallBack SetProgressCallback = null;

        /// <summary>
        /// Leaves Network, PPAttributes, NonPPAttributes and PrimSecApplication unset. Only the
        /// parameterised constructor prepares these, and LoadUnit, SaveUnit and the application
        /// lists need them.
        /// </summary>
        public CBusBaseUnit()
        {
            Description = "";
            UnitType = "";
            UnitName = "";
            SerialNumber = "";
            FirmwareVersion = "";
            CatalogNumber = "";
            LoadSaveProgress = new LoadSaveProgressReport() {Progress = 0};
        }

        /// <summary>
        /// Builds the addresses used later. For example, project "P", network "254", unit "12", OID
        /// "x" and bDatabaseUnit true give UnitOIDAddress "/db/!x" and FullPath "//P/254/p/12".
        /// </summary>
        public CBusBaseUnit(string strProjectName, string strNetworkAddress, string strUnitAddress, string strOID,
                            bool bDatabaseUnit, CBusNetwork network, string strUnitCaption="")
        {
            CBusIdentificationCaption = strUnitCaption;
            Description = "";
            UnitType = "";
            UnitName = "";
            SerialNumber = "";
            FirmwareVersion = "";
            CatalogNumber = "";
            LoadSaveProgress = new LoadSaveProgressReport() { Progress = 0 };
            StrProjectName = strProjectName;
            _strNetworkAddress = strNetworkAddress;
            _strUnitAddress = strUnitAddress;
            OID = strOID;
            // The OID gets a "!" prefix, and database units then get "/db/" in front of that.
            UnitOIDAddress = "!" + OID;
            PrimSecApplication = new BindingList<DataStore>();
            if ( bDatabaseUnit)
            {
                // A database unit reports its progress as already complete. Network units start at
                // 0 and move forward through SetProgressHandler during LoadUnit and SaveUnit.
                UnitOIDAddress = "/db/" + UnitOIDAddress;
                LoadSaveProgress.Progress = 100;
            }
                

            DatabaseUnit = bDatabaseUnit;
            // FullPath contains "/p/" before the unit address, while the paths that LoadUnit,
            // SaveUnit and GetFullPath build leave it out.
            FullPath = "//" + strProjectName + "/" + strNetworkAddress + "/p/" + strUnitAddress;
            // If no network is supplied, a new CBusNetwork is created for this project and network
            // address, so Applications and the application lookups always have a network to use.
            Network = network ?? new CBusNetwork(StrProjectName, _strNetworkAddress, true);
  
            PPAttributes = new BindingList<PPAttribute>();
            NonPPAttributes = new BindingList<PPAttribute>();

        }

        public override void Dispose()
        {
            base.Dispose();

        }

        public CBusNetwork Network { get; set; }

        [DBSave, DBLoad]
        public string Description {
            get { return _description; }
            set { _description = value; }
        }
        [Alias("Type"), NWLoad, DBLoad]
        public string UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }
        [DBSave, DBLoad]
        public string UnitName
        {
            // A database unit returns the stored field. A network unit reads the "UnitName"
            // parameter with trailing whitespace removed, and gets an empty string if the
            // parameter or its value is missing. Reading a non-empty name can also set TagName;
            // for example, a value of "Hall  " returns "Hall" and sets TagName to "Hall" if it was
            // "NEWUNIT" or empty.
            get
            {
                if (DatabaseUnit)
                {
                    return _unitName;
                }
                else
                {
                    var pp = GetPPAttribute("UnitName");
                    if (pp!=null && pp.Value!=null)
                    {
                        String rValue = pp.Value.TrimEnd();
                        if (rValue.Length > 0)
                        {
                            SyncTagNameToUnitNameIfEmpty(rValue);
                        }
                      return rValue;
                    }
                    else
                    {
                       return string.Empty;
                    }
                }
            }
            // Writes both the field and the "UnitName" parameter when that parameter exists, so
            // the value is seen in both database and network mode.
            set
            {
                _unitName = value;
                var pp = GetPPAttribute("UnitName");
                if (pp!=null)
                {
                    pp.Value=value;
                }
                if (!string.IsNullOrEmpty(value))
                {
                    SyncTagNameToUnitNameIfEmpty(value);
                }
            }
        }

        /// <summary>
        /// Replaces only the placeholder tag "NEWUNIT" or an empty tag, so a tag name the user has
        /// already set is kept.
        /// </summary>
        private void SyncTagNameToUnitNameIfEmpty(String unitNameToSet)
        {
            if (TagName.Equals("NEWUNIT") || TagName.Length == 0)
            {
                TagName = unitNameToSet;
                NotifyPropertyChanged(TagName);
            }
        }


        
        [DBSave]
        [Alias("Serial"), DBLoad, NWLoad]
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        /// <summary>
        /// The getter formats through PPHelper and returns an empty string when no serial number is
        /// set.
        /// </summary>
        public string FormattedSerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_serialNumber))
                {
                    return string.Empty;
                }
                return PPHelper.FormatSerialNumber(_serialNumber);
            }
            // Pads the value on the left with zeros to 12 characters, then puts a dot after the
            // eighth. For example, "12345" becomes "000000012345" and then "00000001.2345". Longer
            // input is not padded, and only characters 8 to 11 follow the dot, so anything after
            // the twelfth character is dropped.
            set
            {
                string serialNumber = value;
                while (serialNumber.Length < 12)
                {
                    serialNumber = "0" + serialNumber;
                }
                serialNumber = string.Format("{0}.{1}", serialNumber.Substring(0, 8), serialNumber.Substring(8, 4));
                _serialNumber = serialNumber;
            }
        }

        [Alias("Version"), NWLoad, DBLoad]
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        [NWLoad, Alias("Version2"), DBLoad]
        public string FirmwareVersion2
        {
            get { return _firmwareVersion2; }
            set { _firmwareVersion2 = value; }
        }
        [NWLoad, DBLoad, DBSave]
        public string CatalogNumber { get; set; }



        /// <summary>
        /// Both accessors call Network.GetApplicationByAddress(id, true) when the text parses as an
        /// integer and discard its result. The string itself is stored and returned unchanged, and
        /// non-numeric text skips the lookup.
        /// </summary>
        [NWLoad]
        public string Application
        {
            get
            {
                int iApplicationID = 0;
                if (int.TryParse(_application, out iApplicationID))
                {
                    Network.GetApplicationByAddress(iApplicationID, true);
                }
                return _application;
            }
            set
            {
                int iApplicationID = 0;
                if (int.TryParse(value, out iApplicationID))
                {
                    Network.GetApplicationByAddress(iApplicationID, true);
                }
                _application = value;
            }

        }

        /// <summary>
        /// Uses the same pattern as Application, applied to the second application value.
        /// </summary>
        [NWLoad]
        public string Application2
        {
            get
            {
                int intVal = 0;
                if (int.TryParse(_application2, out intVal))
                {
                    Network.GetApplicationByAddress(intVal, true);
                }
                return _application2;
            }
            set
            {
                int intVal = 0;
                if (int.TryParse(value, out intVal))
                {
                    Network.GetApplicationByAddress(intVal, true);
                }
                _application2 = value;
            }
        }


        [NWLoad]
        public string ClassName { get; set; }


        [NWLoad]
        public string ErrorFlag { get; set; }



        [NWLoad]
        public string LearnEnable { get; set; }



        [NWLoad]
        public string NetVoltage { get; set; }

        [NWLoad]
        public string PatchVersion
        {
            get { return _patchVersion; }
            set { _patchVersion = value; }
        }

        /// <summary>
        /// The "Project" parameter takes precedence over the field when it exists. The setter
        /// writes both, so the field only matters for units without that parameter.
        /// </summary>
        [NWLoad]
        public string Project
        {
            get
            {
                PPAttribute pp = GetPPAttribute("Project");
                if (pp!=null)
                {
                    return pp.Value;
                }
                return _project;
            }
            set
            {
                PPAttribute pp = GetPPAttribute("Project");
                if (pp != null)
                {
                    pp.Value = value;
                }
                _project = value;
            }
        }

        [NWLoad]
        public string PSyncTime
        {
            get { return _pSyncTime; }
            set { _pSyncTime = value; }
        }


        [NWLoad]
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }
        public LoadSaveProgressReport LoadSaveProgress { get; set; }


        /// <summary>
        /// These collections carry IgnorePropertyForXML; ReadXmlData fills PPAttributes from "PP"
        /// elements instead.
        /// </summary>
        [IgnorePropertyForXML]
        public BindingList<PPAttribute> PPAttributes { get; set; }
        [IgnorePropertyForXML]
        public BindingList<PPAttribute> NonPPAttributes { get; set; }
        [IgnorePropertyForXML]
        public BindingList<LogicAttribute> LogicAttributes { get; set; }

        /// <summary>
        /// Delegates to the unit's network, so every unit on the same CBusNetwork sees the same
        /// list.
        /// </summary>
        public BindingList<CBusApplication> Applications { get { return this.Network.Applications; } }
        protected virtual void CreateUnitLogic()
        {
            UnitLogic = new CBusUnitLogic(this);
        }

        /// <summary>
        /// Builds data-source wrappers over the PrimaryApplication and SecondaryApplication
        /// parameters. Each wrapper is given the other parameter in its list argument, and only the
        /// secondary one receives "&lt;Unused&gt;". Both share one change handler, so changing
        /// either one rebuilds PrimSecApplication. AfterLoadPPData calls this after ReadPPData, so
        /// GetPPAttribute can find both parameters.
        /// </summary>
        protected virtual void PopulateAllLists()
        {
    
            PrimaryApplication = new PPAttributeDataSourceLogic(Network, GetPPAttribute("PrimaryApplication"), GetPPAttribute("PrimaryApplication"), false, -1, new BindingListCBusObject<DataStore>(Network, "Applications", null, new List<PPAttribute>() { GetPPAttribute("SecondaryApplication") }, 48, 127, new List<int>() {136}));
            PrimaryApplication.PropertyChanged += PrimaryApplication_PropertyChanged;

            SecondaryApplication = new PPAttributeDataSourceLogic(Network, GetPPAttribute("SecondaryApplication"), GetPPAttribute("SecondaryApplication"), false, -1, new BindingListCBusObject<DataStore>(Network, "Applications", "<Unused>", new List<PPAttribute>() { GetPPAttribute("PrimaryApplication") }, 48, 127, new List<int>() { 136 }));
            SecondaryApplication.PropertyChanged += PrimaryApplication_PropertyChanged;
            PopulatePrimarySecondaryApplication();
        }

        /// <summary>
        /// Shared handler for both application wrappers: it refreshes the combined list and then
        /// re-runs the group check.
        /// </summary>
        void PrimaryApplication_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PopulatePrimarySecondaryApplication();
            CheckIfGroupsExist();
        }

        /// <summary>
        /// Calls GetKeyFunctionGroups and discards the result; the base version returns an empty
        /// list, so anything this achieves comes from overrides.
        /// </summary>
        public virtual void CheckIfGroupsExist() { GetKeyFunctionGroups(); }
        /// <summary>The groups the unit's key functions use; a unit type with key functions overrides this.</summary>
        public virtual List<CBusGroup> GetKeyFunctionGroups() { return new List<CBusGroup>(); }
        /// <summary>
        /// Turns off list-change events while clearing and refilling, so bound controls do not see
        /// each intermediate step. Entry 0 is always the primary application with a "(P) " prefix.
        /// Entry 1, "(S) ", is added only when the secondary value is not 255, so a secondary of
        /// 255 leaves one entry. The two property notifications that follow announce the new
        /// contents.
        /// </summary>
        public void PopulatePrimarySecondaryApplication()
        {
            PrimSecApplication.RaiseListChangedEvents = false;
            PrimSecApplication.Clear();
            PrimSecApplication.Add(new DataStore("(P) " + Network.GetApplicationByAddress(PrimaryApplication.PPAttributeValue, true).FormattedDisplay, 0));
            if (SecondaryApplication.PPAttributeValue != 255)
            {
                PrimSecApplication.Add(new DataStore("(S) " + Network.GetApplicationByAddress(SecondaryApplication.PPAttributeValue, true).FormattedDisplay, 1));
            }
            PrimSecApplication.RaiseListChangedEvents = true;
            NotifyPropertyChanged("PrimSecApplication");
            NotifyPropertyChanged("PrimaryApplicationGroups");
        }

        public BindingList<DataStore> PrimSecApplication { get; set; }
        public PPAttributeDataSourceLogic PrimaryApplication { get; set; }
        public PPAttributeDataSourceLogic SecondaryApplication { get; set; }

        /// <summary>
        /// Updates the named parameter if it exists. If it is missing, a new one is added only when
        /// bCreate is true; otherwise the call does nothing. A miss is still logged as an error by
        /// GetPPAttribute, even when a new parameter is created afterwards.
        /// </summary>
        protected void SetPPAttibuteValue(string strAttributeName, string strAttributeValue, bool bCreate = true)
        {
            PPAttribute ppAttribute = GetPPAttribute(strAttributeName);
            if (ppAttribute != null)
            {
                ppAttribute.Value = strAttributeValue;
            }
            else
            {
                if (bCreate)
                {
                    ppAttribute = new PPAttribute { Name = strAttributeName, Value = strAttributeValue };
                    PPAttributes.Add(ppAttribute);
                }
            }
        }

        /// <summary>
        /// Linear search with an exact, case-sensitive name match; the first match wins. It returns
        /// null when the list is unset or the name is absent, and logs an error only in the second
        /// case.
        /// </summary>
        public PPAttribute GetPPAttribute(string strName)
        {
            if (PPAttributes == null)
            {
                return null;
            }
            PPAttribute ppAttribute = PPAttributes.FirstOrDefault(ppAttribute1 => ppAttribute1.Name == strName);
            if (ppAttribute == null)
            {
                Log.Error("PPatt " + strName + " couldnt be found");
            }
            return ppAttribute;
        }

        /// <summary>
        /// Same lookup over NonPPAttributes, without the null-list guard and without logging.
        /// </summary>
        public PPAttribute GetNonPPAttribute(string strName)
        {
            return NonPPAttributes.FirstOrDefault(ppAttribute => ppAttribute.Name == strName);
        }


        /// <summary>
        /// Falls back to the base ToString when there is no identification caption.
        /// </summary>
        public override String ToString()
        {
            if (CBusIdentificationCaption == "")
            {
                return base.ToString();
            }
            else
            {
                return CBusIdentificationCaption;
            }
        }

        /// <summary>
        /// Applies every "PP" element from the XML as a name/value parameter, updating existing
        /// ones and adding missing ones. Each element needs both Name and Value attributes.
        /// </summary>
        public override XmlDocument ReadXmlData(string strXML)
        {
            PPAttributes.RaiseListChangedEvents = false;
            // bInitialiseMode is static on PPAttribute, so it affects every instance while it is
            // set. ReadPPData, ResetToDefaults and AfterLoadPPData toggle the same flag.
            PPAttribute.bInitialiseMode = true;

            XmlDocument document = base.ReadXmlData(strXML);

            XmlNodeList PPElements = document.GetElementsByTagName("PP");
            foreach (XmlNode node in PPElements)
            {
                if (node.Attributes != null)
                {
                    PPAttribute ppAttribute = GetPPAttribute(node.Attributes["Name"].Value);
                    if (ppAttribute == null)
                    {
                        ppAttribute = new PPAttribute
                                      {
                                          Name = node.Attributes["Name"].Value,
                                          Value = node.Attributes["Value"].Value
                                      };
                        PPAttributes.Add(ppAttribute);
                    }
                    else
                    {
                        ppAttribute.Value = node.Attributes["Value"].Value;
                    }
                }
            }
            // List events were suppressed during the loop, so ResetBindings below gives bound
            // controls a single refresh after all values are in place.
            PPAttribute.bInitialiseMode = false;

            PPAttributes.RaiseListChangedEvents = true;
            PPAttributes.ResetBindings();
            return document;
        }



        /// <summary>
        /// Loads the unit from C-Gate, then fills properties and parameters. Returns false without
        /// touching the parameters or building UnitLogic if the underlying load fails.
        /// </summary>
        public bool LoadUnit()
        {
            bool success = false;
            Dictionary <string, string> dbGetedParas = null;
            Dictionary<string, string> nwGetedParas = null;
            
            List<Dictionary<string, string>> temp = null;

            if (DatabaseUnit)
            {
                // Database paths here have no "/p/" segment, unlike FullPath.
                string fullPath = "//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress;
                // Asks for the unit spec when either hook wants it. DBLoad-tagged properties come
                // from dbGetedParas, and the parameters come from nwGetedParas further down.
                success = CGateCommunicatorFactory.LoadDBUnit(fullPath, out dbGetedParas, out nwGetedParas, WantToLoadUnitSpec()||WantToUseCRCCheckInNetworkLoading(), out UnitSpec, UnitSpecFileName());

                if (success)
                {
                    SetProperties(typeof(DBLoadAttribute), dbGetedParas);
                }
            }
            else
            {
                Dictionary<string, string> nwParas = null;
                XDocument oldUnitSpec = null;
                // For a network unit with CRC checking on, a database unit at the same address
                // with the same type and serial number is loaded first. Its parameters and spec
                // become the baseline passed to LoadNWUnit, and the ready flag is set only if that
                // load succeeds.
                if (WantToUseCRCCheckInNetworkLoading() && HasSameDbUnit(true))
                {
                    Dictionary<string, string> dbParas;
                    if (CGateCommunicatorFactory.LoadDBUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, out dbParas, out nwParas, true, out oldUnitSpec, UnitSpecFileName()))
                    {
                        _readyToUseCRCCheckBytes = true;
                    }
                }

                SetProgressCallback = new CGateCommunicatorFactory.LoadSaveProgressCallBack(SetProgressHandler);

                // Passes the baseline spec, the baseline parameters, the CRC-to-tag mapping and
                // the ready flag, plus the progress callback that updates LoadSaveProgress during
                // the load.
                success = CGateCommunicatorFactory.LoadNWUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, out dbGetedParas, out nwGetedParas, out temp, WantToLoadUnitSpec(), out UnitSpec, UnitSpecFileName(), _readyToUseCRCCheckBytes, oldUnitSpec, GetMappingCRCByteToParameterTag(), nwParas, WantToUseCRCCheckInNetworkLoading(), SetProgressCallback);

                // Runs even when the network load failed. Matching on address and type only, it
                // copies the database's CatalogNumber, TagName and Description onto this network
                // unit.
                if (HasSameDbUnit(false))
                {
                    LoadDbOnlyParametersForNetworkUnit(ref dbGetedParas);
                }

                // NWLoad-tagged properties are taken from dbGetedParas, including any
                // CatalogNumber merged in just above.
                if (success)
                {
                    SetProperties(typeof(NWLoadAttribute), dbGetedParas);
                }
            }

            // ReadPPData must run before AfterLoadPPData, because PopulateAllLists looks up the
            // PrimaryApplication and SecondaryApplication parameters; CreateUnitLogic comes last.
            if (success)
            {
                ReadPPData(nwGetedParas);

                AfterLoadPPData();
                CreateUnitLogic();
            }
            LoadSucceeded = success;
            return success;
        }

        /// <summary>
        /// C-Gate progress callback; it copies both numbers straight into LoadSaveProgress.
        /// </summary>
        void SetProgressHandler(int curProgress, int uptoProgress)
        {
            this.LoadSaveProgress.Progress = curProgress;
 
            this.LoadSaveProgress.UpToProgress = uptoProgress;
          
        }

        /// <summary>
        /// Reads three values from the database entry at the same network and unit address. An
        /// empty or null value leaves the current value alone.
        /// </summary>
        private void LoadDbOnlyParametersForNetworkUnit(ref Dictionary<string, string> getParas)
        {
            string dbPath = _strNetworkAddress + "/p/" + _strUnitAddress;

            // CatalogNumber goes into the dictionary rather than the property, so SetProperties
            // applies it later, and only if the load succeeded.
            string catalogNumber = CGateCommunicatorFactory.DBGet(dbPath, "CatalogNumber");
            if (!string.IsNullOrEmpty(catalogNumber))
            {
                if (getParas.ContainsKey("CatalogNumber"))
                {
                    getParas["CatalogNumber"] = catalogNumber;
                }
                else
                {
                    getParas.Add("CatalogNumber", catalogNumber);
                }
            }

            // TagName and Description are set directly, so they apply even when the network load
            // failed.
            string tagName = CGateCommunicatorFactory.DBGet(dbPath, "TagName");
            if (!string.IsNullOrEmpty(tagName))
            {
                TagName = tagName;
            }

            string description = CGateCommunicatorFactory.DBGet(dbPath, "Description");
            if (!string.IsNullOrEmpty(description))
            {
                Description = description;
            }
          }


        /// <summary>
        /// Saves to the database, the network, or both. allowedPpNameForGlobalProgramming limits
        /// the database write when saveForGlobalProgramming is true, and forceSave turns off the
        /// CRC-based skipping. Returns false if a C-Gate save fails; a failed database save also
        /// stops the network save from being attempted.
        /// </summary>
        public bool SaveUnit(bool saveDb, bool saveNw, bool saveForGlobalProgramming, bool forceSave, List<string> allowedPpNameForGlobalProgramming)
        {

            // The base hooks set suspendNotifications here and clear it again in AfterSavePPData
            // at the end.
            BeforeSavePPData(saveDb, saveNw);

            LoadSaveProgress.Progress = 0;
            bool success = true;
            var ppToSaveToDb = new Dictionary<string, string>();
            var ppToSaveToNetwork = new Dictionary<string, string>();
            List<string> okToSkipTags = new List<string>();
            List<string> defaultZeroTags = new List<string>();

            // The CRC comparison needs the subclass hook, a loaded spec and no forceSave. The
            // recalculation below runs for network and database units alike.
            if (WantToUseCRCCheckInNetworkLoading() && UnitSpec != null && !forceSave)
            {
                if (DatabaseUnit)
                {
                    if (saveNw)
                    {

                        Dictionary<string, string> paraReadFromNetwork;
                        // Reads the unit's current CRC parameters from the network so they can be
                        // compared with local values.
                        if (CGateCommunicatorFactory.LoadCRCParametersFromNWUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, out paraReadFromNetwork, UnitSpec))
                        {
                            //populate okToSkipTags
                            foreach (KeyValuePair<string, string> tagNameCRCByte in GetMappingCRCByteToParameterTag())
                            {
                                // Mapping keys are CRC parameter names and values are spec Tags. A
                                // CRC parameter that is unchanged locally and equal to the network
                                // copy puts its tag in okToSkipTags, so parameters carrying that
                                // tag need not be written.
                                PPAttribute ppa = GetPPAttribute(tagNameCRCByte.Key);
                                if (ppa != null && !ppa.HasBeenChanged && paraReadFromNetwork.ContainsKey(ppa.Name) && paraReadFromNetwork[ppa.Name].Equals(ppa.Value))
                                {
                                    okToSkipTags.Add(tagNameCRCByte.Value);
                                }

                                //In this case, we cheat a little bit:
                                // if previous network crc = 0xff 0xff, we popuplate default zero tag
                                // such that when comparing network value VS spec default value, the result will be pass

                                //basically, the reason for this to happen is because
                                //somehow after software programming/analogue dlt, and the crc bytes are not calulated correctly, bytes return 0xff 0xff
                                //these bytes are therefore missing from the network, but we can placing them with the correct value calcualted from parameter in this unit.
                                if (ppa != null && paraReadFromNetwork.ContainsKey(ppa.Name) && paraReadFromNetwork[ppa.Name].Equals("0xff 0xff")) {
                                    defaultZeroTags.Add(tagNameCRCByte.Value);
                                }
                            }

                        }
                    }
                }

                //assume all parameter affects crc has been changed
                CalculateCRCForPPAttributes();
            }

            // Parameter names must be unique, because Dictionary.Add throws on a duplicate key. A
            // database unit writes changed parameters to both targets and unchanged ones to the
            // network only. A network unit writes changed parameters to the network and every
            // parameter to the database.
            foreach (PPAttribute ppAttribute in PPAttributes)
            {
                if (DatabaseUnit)
                {
                    // A changed parameter is always written, regardless of any CRC match.
                    if (ppAttribute.HasBeenChanged)
                    {
                        ppToSaveToDb.Add(ppAttribute.Name, ppAttribute.Value);
                        ppToSaveToNetwork.Add(ppAttribute.Name, ppAttribute.Value);
                    }
                    else
                    {
                        //this pp has not been changed,
                        //if checking crc, then only save to network if it is not ok
                        //else save it
                        if (WantToUseCRCCheckInNetworkLoading())
                        {
                            if (saveNw && UnitSpec != null)
                            {
                                //if this parameter can be found in okToSkipTags group
                                if (ParameterHasTag(ppAttribute.Name, okToSkipTags))
                                {
                                    // Its CRC region already matches the network, so the parameter
                                    // is not sent.
                                    continue;
                                }

                                //this condition is very very special...
                                //only works when the paramter has default value
                                if (ParameterHasTag(ppAttribute.Name, defaultZeroTags))
                                {
                                    // Skipped only when the spec default, formatted the same way
                                    // as parameter values, equals the current value ignoring case;
                                    // a parameter with no spec default is still sent.
                                    string defaultValue = GetDefaultValue(ppAttribute.Name);
                                    if (defaultValue != null && defaultValue.Equals(ppAttribute.Value, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        continue;
                                    }
                                }

                            }
                        }

                        // Unchanged parameters of a database unit are otherwise sent to the
                        // network, so without CRC checking a network save writes every parameter.
                        ppToSaveToNetwork.Add(ppAttribute.Name, ppAttribute.Value);
                        

                    }
                }
                else
                {
                    // For a network unit the database copy always receives the full set, while the
                    // network gets only what changed.
                    if (ppAttribute.HasBeenChanged)
                    {
                        ppToSaveToNetwork.Add(ppAttribute.Name, ppAttribute.Value);
                    }
                    ppToSaveToDb.Add(ppAttribute.Name, ppAttribute.Value);
                }
            }

            //remove useless "SerialNumber" pp parameter from ppToSaveToNetwork as this is not needed (we handle serial number manaully)

            ppToSaveToNetwork.Remove("SerialNumber");


            // Bitfield completion is applied to the database list only for database units, and to
            // the network list for both kinds of unit.
            if (WantToUseCRCCheckInNetworkLoading() && UnitSpec != null)
            {
                if (DatabaseUnit)
                {
                    if (saveDb)
                    {
                        //make sure the bitfield values are saved together
                        //do this this works for both analogue software/hardware programming
                        EnsureBitfieldValuesAreSaved(ppToSaveToDb);
                    }
                }

                if (saveNw)
                {
                    //make sure the bitfield values are saved together
                    //do this this works for both analogue software/hardware programming
                    EnsureBitfieldValuesAreSaved(ppToSaveToNetwork);
                }
            }

            // The normal database save includes the DBSave-tagged properties along with the
            // parameters.
            if (saveDb)
            {
                Dictionary<string, string> dbParaNeedSave = null;
                if (!saveForGlobalProgramming)
                {
                    dbParaNeedSave = GetProperties(typeof(DBSaveAttribute));
                    success = CGateCommunicatorFactory.SaveDBUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, dbParaNeedSave, ppToSaveToDb);
                }
                else
                {
                    //for global programming
                    //just save those to db


                    List<string> listToRemove = new List<string>();
                    // Global programming keeps only the allowed parameter names and sends no
                    // DBSave properties, because dbParaNeedSave stays null in this branch.
                    foreach (KeyValuePair<string, string> _ppSaveToDb in ppToSaveToDb)
                    {
                        if (!allowedPpNameForGlobalProgramming.Contains(_ppSaveToDb.Key))
                        {
                            listToRemove.Add(_ppSaveToDb.Key);
                        }
                    }

                    foreach (string toRemove in listToRemove)
                    {
                        ppToSaveToDb.Remove(toRemove);
                    }

                    // If nothing allowed remains, no database call is made and success stays true.
                    // Otherwise "GlobalParameterCRC" is added with value "0x0 0x0".
                    if (ppToSaveToDb.Count > 0)
                    {
                        ppToSaveToDb.Add("GlobalParameterCRC", "0x0 0x0");
                        success = CGateCommunicatorFactory.SaveDBUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, dbParaNeedSave, ppToSaveToDb);
                    }
                }
            }

            // Global programming never writes to the network here. Subclasses can add required
            // parameters through AddMandatoryPpParamsForSavingToNetwork before the split.
            if (saveNw && !saveForGlobalProgramming)
            {
                AddMandatoryPpParamsForSavingToNetwork(ppToSaveToNetwork);

                SetProgressCallback = new CGateCommunicatorFactory.LoadSaveProgressCallBack(SetProgressHandler);

                if (SetProgressCallback == null)
                {
                    Log.Debug("Set Progress Callback is null");
                }

                // Names containing "CRC" (case-sensitive) are moved to a second batch that is sent
                // only after the first batch succeeds. For example, "OverallCRC" is always written
                // after the ordinary parameters.
                Dictionary<string, string> ppToSaveToNetworkLast = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> entry in ppToSaveToNetwork)
                {
                    if (entry.Key.Contains("CRC"))
                    {
                        ppToSaveToNetworkLast.Add(entry.Key, entry.Value);
                    }

                }
                foreach (KeyValuePair<string, string> entry in ppToSaveToNetworkLast)
                {
                    ppToSaveToNetwork.Remove(entry.Key);
                }



                // Because success is checked first, a failed database save means the network is
                // not written at all.
                success = success && CGateCommunicatorFactory.SaveNWUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, ppToSaveToNetwork, SetProgressCallback);
                if (success)
                {
                    success = success && CGateCommunicatorFactory.SaveNWUnit("//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress, ppToSaveToNetworkLast, SetProgressCallback);
                }
            }

            // Change flags are cleared only after a fully successful save to both targets, so a
            // database-only or network-only save leaves them set for later.
            if (saveDb && saveNw)
            {
                if (success)
                {
                    foreach (PPAttribute ppAttribute in PPAttributes)
                    {
                        ppAttribute.HasBeenChanged = false;
                    }
                }
            }

            LoadSaveProgress.Progress = 100;
            AfterSavePPData();
            return success;
        }

        /// <summary>
        /// Called with the network dictionary just before the CRC split, so anything added here
        /// takes part in the ordering rule.
        /// </summary>
        protected virtual void AddMandatoryPpParamsForSavingToNetwork(Dictionary<string, string> ppSetNWParas)
        {
            //to be overridden in inherited class, esp with EDLTUnit
        }

        /// <summary>
        /// Looks up each parameter's Tag in UnitSpec, then finds the CRC name whose mapped tag
        /// matches by searching the mapping values. If that CRC is not already present, it is added
        /// with value "0x0 0x0". When no tag matches, FirstOrDefault yields a default pair whose
        /// Key is null, and the empty check skips it.
        /// </summary>
        private void SetAffectedCrcToZeroForGlobalProgramming(Dictionary<string, string> ppDbSetParams)
        {
            Dictionary<string, string> crcMapping = GetMappingCRCByteToParameterTag();

            foreach (var onePP in ppDbSetParams)
            {
                string tag = GetTagNameForPp(onePP.Key);
                if (!string.IsNullOrEmpty(tag))
                {
                    string crc = crcMapping.FirstOrDefault(x => x.Value.Equals(tag)).Key;
                    if (!string.IsNullOrEmpty(crc))
                    {
                        if (!ppDbSetParams.ContainsKey(crc))
                        {
                            ppDbSetParams.Add(crc, "0x0 0x0");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flag for callers; this class neither reads nor writes it. The base SaveDlt below just
        /// returns false.
        /// </summary>
        public bool ShouldAlsoSaveDLt { get; set; }

        //this method is for SPCA only
        //in SPCA, need to save DLT on top of SW programming
        public virtual bool SaveDlt(bool waitBeforeStart)
        {
            return false;
        }

        /// <summary>
        /// Builds the same path form, without "/p/", that LoadUnit and SaveUnit use.
        /// </summary>
        protected string GetFullPath()
        {
            return "//" + StrProjectName + "/" + _strNetworkAddress + "/" + _strUnitAddress;
        }

        /// <summary>
        /// Returns the DefaultValue of the first Param with this name, formatted by PPHelper so it
        /// can be compared with parameter values. Returns null when there is no spec, no such
        /// Param, or no DefaultValue.
        /// </summary>
        private string GetDefaultValue(string ppaName)
        {
            if (UnitSpec == null)
            {
                return null;
            }
            IEnumerable<XElement> matchingParams = UnitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Name") == ppaName).ToList();

            if (matchingParams.Any())
            {
                XElement para = matchingParams.First();

                if (para.Element("DefaultValue") != null)
                {
                    String defaultValue = (string) para.Element("DefaultValue");
                    return PPHelper.FormatValueFromUnitSpec(defaultValue);
                }
            }
            return null;
        }

        /// <summary>
        /// This C-Gate command uses the "/p/" path form, unlike the load and save paths.
        /// </summary>
        public bool ResetToFactory()
        {
            return CGateCommunicatorFactory.Do("//" + StrProjectName + "/" + _strNetworkAddress + "/p/" + _strUnitAddress, "factorydefault");
        }
        /// <summary>
        /// Changes values in memory only and marks each changed parameter, so a later SaveUnit
        /// writes them. Parameters listed in EdltPpParameters.ExcludeParametersForReset are
        /// skipped.
        /// </summary>
        public bool ResetToDefaults()
        {
            if (UnitSpec == null)
            {
                return false;
            }

            PPAttribute.bInitialiseMode = true;

            foreach (var para in UnitSpec.Descendants("Param"))
            {
                var name = (string)para.Element("Name");

                if (Array.IndexOf(EdltPpParameters.ExcludeParametersForReset, name) > -1)
                {
                    continue; //skip the tested PP names
                }

                PPAttribute ppa = GetPPAttribute(name);

                if (ppa != null)
                {
                    string defaultValue = (string)para.Element("DefaultValue");

                    var currentValue = ppa.Value;

                    // UnitName is compared as raw text. Other values compare the formatted default
                    // with the current value given a "0x" prefix when it lacks one; for example, a
                    // current "5" is compared as "0x5".
                    if (!name.Equals("UnitName"))
                    {
                        defaultValue = PPHelper.FormatValueFromUnitSpec(defaultValue);
                        if (!currentValue.StartsWith("0x"))
                        {
                            currentValue = "0x" + currentValue;
                        }
                    }

                    if (!defaultValue.Equals(currentValue))
                    {
                        if (!name.EndsWith("WidgetType"))
                        {
                            ppa.Value = defaultValue;
                            ppa.HasBeenChanged = true;
                        }
                        else
                        {
                            // A WidgetType parameter currently "0x0" is left as is when the
                            // default is "0xff"; every other difference is reset.
                            if (!(currentValue.Equals("0x0") && defaultValue.Equals("0xff")))
                            {
                                ppa.Value = defaultValue;
                                ppa.HasBeenChanged = true;
                            }
                        }
                    }
                }
            }
            PPAttribute.bInitialiseMode = false;
            return true;
        }

        public bool ClearEdltLabel()
        {
            return CGateCommunicatorFactory.ClearEdltLabel(_strNetworkAddress + "/p/" + _strUnitAddress);
        }

        /// <summary>
        /// If any Param with BitAddress children is being saved, every other Param sharing its
        /// Address is added with its current value, so all parameters at that address are sent
        /// together. For example, if A and B share an Address and only A changed, B is added.
        /// Parameters already in the list keep their queued value.
        /// </summary>
        private void EnsureBitfieldValuesAreSaved(Dictionary<string, string> savingPpList)
        {
            if (UnitSpec == null)
            {
                return;
            }
            //Get all the param that has bitfield content
            var paraWithBitfields = UnitSpec.Descendants("Param").Where(e1 => e1.Elements("BitAddress").Any()).ToList();
            foreach (XElement para in paraWithBitfields)
            {
                string name = (string)para.Element("Name");

                if (!savingPpList.ContainsKey(name))
                {
                    continue;
                }
                var address = (string)para.Element("Address");

                // Matches on Address alone, so parameters at that address without bitfields are
                // included too.
                var sameAddressPara = UnitSpec.Descendants("Param").Where(e1 => ((string)e1.Element("Address")) == address && ((string)e1.Element("Name") != name)).ToList(); ;

                //Get same address para
                foreach (XElement sameAddress in sameAddressPara)
                {
                    string ppName = (string)sameAddress.Element("Name");
                    if (!savingPpList.ContainsKey(ppName))
                    {
                        PPAttribute ppa = GetPPAttribute(ppName);
                        if (ppa != null)
                        {
                            savingPpList.Add(ppa.Name, ppa.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the Tag of the first Param with this name; returns false when there is no spec, no
        /// such Param or no Tag.
        /// </summary>
        private bool ParameterHasTag(string parameterName, List<string> tagList)
        {
            if (UnitSpec == null)
            {
                return false;
            }
            //Get all the param with tag name
            var paraWithTag = UnitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Name") == parameterName).ToList();
            if (paraWithTag.Any())
            {
                XElement para = paraWithTag.First();

                if (para.Element("Tag") != null)
                {
                    String tag = (string)para.Element("Tag");
                    if (tagList.Contains(tag))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup as ParameterHasTag, but returns the Tag itself, or an empty string when any
        /// step finds nothing.
        /// </summary>
        private string GetTagNameForPp(string pPName)
        {
            if (UnitSpec == null)
            {
                return string.Empty;
            }
            var paraWithTag = UnitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Name") == pPName).ToList();
            if (paraWithTag.Any())
            {
                XElement para = paraWithTag.First();

                if (para.Element("Tag") != null)
                {
                    String tag = (string)para.Element("Tag");
                    return tag;
                }
            }
            return string.Empty;
        }

        

        /// <summary>
        /// Builds a memory image by writing every parameter with a matching spec Param into a byte
        /// buffer. Then, for each CRC parameter from the mapping plus "OverallCRC", it computes
        /// Crc16Ccitt.checkCrc16 over the range given by GetMemoryRangeForCRCParameter.
        /// </summary>
        private void CalculateCRCForPPAttributes()
        {
            if (UnitSpec == null)
            {
                return;
            }
            var bytes = new byte[9 * 1024]; //must be larger than any crc memory size

            foreach (var ppa in PPAttributes)
            {
                var paraWithBitfields = UnitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Name") == ppa.Name).ToList();
                if (paraWithBitfields.Any())
                {
                    var para = paraWithBitfields.First();
                    PPHelper.SetMemoryFromParamStringValue(ref bytes, para, ppa.Values, ppa.Value);
                }
            }

            // "OverallCRC" is added last, so its region sees the CRC values already updated in the
            // buffer by the loop.
            List<string> list = GetMappingCRCByteToParameterTag().Keys.ToList();
            list.Add("OverallCRC");

            foreach (string oneCrcByteName in list)
            {
                PPAttribute oneCrc = GetPPAttribute(oneCrcByteName);
                if (oneCrc != null)
                {
                    int startAddress;
                    int length;
                    if (GetMemoryRangeForCRCParameter(oneCrcByteName, out startAddress, out length))
                    {
                        //find crc for this region
                        ushort crc16 = Crc16Ccitt.checkCrc16(bytes, startAddress, length);
                        // Formats the high byte and then the low byte in lowercase hex without
                        // padding. For example, 0x1A2B becomes "0x1a 0x2b" and 0x0005 becomes "0x0
                        // 0x5".
                        string newValue = string.Format("0x{0:x} 0x{1:x}", (byte)(crc16 >> 8), (byte)(crc16 & 0x00ff));
                        if (!oneCrc.Value.Equals(newValue))
                        {
                            oneCrc.Value = newValue;
                            oneCrc.HasBeenChanged = true;
                            // A changed CRC is written back into the buffer, so any later CRC
                            // whose range covers it is computed over the new bytes.
                            var crcPara = UnitSpec.Descendants("Param").FirstOrDefault(e1 => (string)e1.Element("Name") == oneCrcByteName);
                            if (crcPara != null)
                            {
                                PPHelper.SetMemoryFromParamStringValue(ref bytes, crcPara, oneCrc.Values, oneCrc.Value);
                            }
                        }
                    }
                    else
                    {
                        // A CRC name with no memory range, or without a matching parameter, stops
                        // the save with an exception.
                        throw new Exception("CalculateCRCForPPAttributes can't find memory range for CRC byte: " + oneCrcByteName);
                    }
                }
                else
                {
                    throw new Exception("CalculateCRCForPPAttributes can't find PPAttribute for CRC byte: " + oneCrcByteName);
                }
            }
        }

        /// <summary>
        /// Only network units can match. It requires the database Address to equal this unit's
        /// address and the database UnitType to equal the network Type; when asked, the
        /// PPHelper-formatted serial numbers must match as well.
        /// </summary>
        private bool HasSameDbUnit(bool compareSerialNumber)
        {
            if (!DatabaseUnit)
            {
                string unitAddress = CGateCommunicatorFactory.DBGet(_strNetworkAddress + "/p/" + _strUnitAddress, "Address");

                if (unitAddress.Equals(_strUnitAddress))
                {
                    //let's check type
                    string type1 = CGateCommunicatorFactory.DBGet(_strNetworkAddress + "/p/" + _strUnitAddress, "UnitType");
                    string type2 = CGateCommunicatorFactory.Get(_strNetworkAddress + "/p/" + _strUnitAddress, "Type");
                    if (type1.Equals(type2))
                    {
                        //Has the same address and the same type
                        if (compareSerialNumber)
                        {
                            //need to check serial number as well before return true
                            string serialNumber1 = CGateCommunicatorFactory.DBGet(_strNetworkAddress + "/p/" + _strUnitAddress, "SerialNumber");
                            string serialNumber2 = CGateCommunicatorFactory.Get(_strNetworkAddress + "/p/" + _strUnitAddress, "SerialNumber");

                            serialNumber1 = PPHelper.FormatSerialNumber(serialNumber1);
                            serialNumber2 = PPHelper.FormatSerialNumber(serialNumber2);

                            if (serialNumber1.Equals(serialNumber2))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

  
        /// <summary>
        /// Mirror of HasSameDbUnit for database units: the live network unit must answer with the
        /// same Address and Type, and optionally the same formatted serial number.
        /// </summary>
        public bool HasSameNetworkUnit(bool compareSerialNumber)
        {
            if (DatabaseUnit)
            {
                string path = _strNetworkAddress + "/p/" + _strUnitAddress;

                string unitAddress = CGateCommunicatorFactory.Get(path, "Address");

                if (unitAddress.Equals(_strUnitAddress))
                {
                    //let's check type
                    string type1 = CGateCommunicatorFactory.DBGet(path, "UnitType");
                    string type2 = CGateCommunicatorFactory.Get(path, "Type");
                    if (type1.Equals(type2))
                    {
                        //Has the same address and the same type
                        if (compareSerialNumber)
                        {
                            //need to check serial number as well before return true
                            string serialNumber1 = CGateCommunicatorFactory.DBGet(path, "SerialNumber");
                            string serialNumber2 = CGateCommunicatorFactory.Get(path, "SerialNumber");

                            serialNumber1 = PPHelper.FormatSerialNumber(serialNumber1);
                            serialNumber2 = PPHelper.FormatSerialNumber(serialNumber2);

                            if (serialNumber1.Equals(serialNumber2))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Copies each key/value pair into PPAttributes, adding names that do not exist yet.
        /// </summary>
        public void ReadPPData(Dictionary<string, string> ppParameters)
        {
            PPAttribute.bInitialiseMode = true;
            foreach (KeyValuePair<string, string> ppParameter in ppParameters)
            {
                PPAttribute ppAttribute = GetPPAttribute(ppParameter.Key);

                if (ppAttribute == null)
                {
                    //ppAttributes can be in database unit, but not network unit,add it on demand
                    ppAttribute = new PPAttribute { Name = ppParameter.Key, Value = ppParameter.Value };
                    PPAttributes.Add(ppAttribute);
                }
                else
                {
                    ppAttribute.Value = ppParameter.Value;
                }
            }
            PPAttribute.bInitialiseMode = false;
        }

        //this function is only used during upe. We cannot cache the result as that may cause fail of init stage.
        public string GetParameterFromCGate(string parameter, bool withPSync)
        {
            // With withPSync set, a failed psync returns null before any value is read.
            if (withPSync && !DoPSync())
            {
                return null;
            }
            string dbPath = _strNetworkAddress + "/p/" + _strUnitAddress;

            return CGateCommunicatorFactory.Get(dbPath, parameter);

        }

        /// <summary>
        /// Sends "psync" to the unit's database-style path and returns whether C-Gate reports
        /// success.
        /// </summary>
        public bool DoPSync()
        {
            string dbPath = _strNetworkAddress + "/p/" + _strUnitAddress;

            return CGateCommunicatorFactory.Do(dbPath, "psync", 60000);
        }

        //for inherited class to override
        protected virtual bool WantToLoadUnitSpec()
        {
            // The base class loads no unit spec; subclasses return true to have LoadUnit request
            // it.
            return false;
        }

        protected virtual bool WantToUseCRCCheckInNetworkLoading()
        {
            // Turns on the CRC paths in LoadUnit and SaveUnit; a subclass that returns true must
            // also provide the mapping and the memory ranges below.
            return false;
        }

        /// <summary>
        /// Keys are CRC parameter names and values are the spec Tag of the parameters each CRC
        /// covers. LoadUnit passes it on every load, and SaveUnit and CalculateCRCForPPAttributes
        /// iterate over it.
        /// </summary>
        protected virtual Dictionary<string, string> GetMappingCRCByteToParameterTag()
        {
            return null;
        }


        /// <summary>
        /// Gives the start address and byte length in the memory image that a CRC parameter covers;
        /// the base version returns false, which makes CalculateCRCForPPAttributes throw.
        /// </summary>
        protected virtual bool GetMemoryRangeForCRCParameter(string crcParameterName, out int startAddress, out int length)
        {
            startAddress = -1;
            length = -1;
            return false;
        }

        /// <summary>
        /// Overrides should keep the base call, because AfterSavePPData clears the same
        /// suspendNotifications flag.
        /// </summary>
        protected virtual void BeforeSavePPData(bool saveDb, bool saveNw)
        {
            suspendNotifications = true;
        }
        protected virtual void AfterSavePPData()
        {
            suspendNotifications = false;
        }

        /// <summary>
        /// Clears the static initialise flag, then builds the application lists from the loaded
        /// parameters; LoadUnit calls it after ReadPPData.
        /// </summary>
        public virtual void AfterLoadPPData()
        {
            PPAttribute.bInitialiseMode = false;
            PopulateAllLists();
        }
    }
}
