/*
 * Models a single unit that is read either from the database copy or from the live network, and
 * keeps its settings as named PP attributes alongside reflected properties. LoadUnit fetches
 * parameter dictionaries through CGateCommunicatorFactory, applies them to properties tagged
 * DBLoad or NWLoad, builds channels, and then merges PP values through ReadPPData and
 * AfterLoadPPData. SaveUnit splits PPAttributes into database and network dictionaries according
 * to the unit's origin and each attribute's change flag. For units that enable the CRC hooks, it
 * can skip unchanged regions, recalculate CRC bytes and add bitfield siblings before writing.
 * Subclasses switch on the unit-spec and CRC behaviour through the virtual hooks. The static
 * PPAttribute.bInitialiseMode flag is set true around bulk value writes and set false again
 * afterwards.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Linq;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.CBusObjects;
using SharpLogger;
using CBusLogicModel.CustomAttributes;
using System.ComponentModel;
using CBusLogicModel.Utilities;

using Encoding = System.Text.Encoding;

namespace CBusLogicModel.Units
{
	/// <summary>
	/// Serves as the base for unit models. The path fields are readonly and set only by the
	/// parameterised constructor, so a unit built with the default constructor keeps empty project
	/// and network names.
	/// </summary>
	public class CBusBaseModel : CBusBaseObject
	{
		#region Properties and constructors

		#region New properties
		public string StrNetworkAddress { get { return _strNetworkAddress; } }
		public string StrProjectName { get { return _strProjectName; } }
		public string StrUnitAddress { get; set; }
		/// <summary>
		/// Chooses which branch LoadUnit and SaveUnit take, and where the UnitName getter reads
		/// from: the backing field when true, the "UnitName" PP attribute when false.
		/// </summary>
		public bool DatabaseUnit;
		/// <summary>
		/// Holds the result of the last LoadUnit call.
		/// </summary>
		public bool LoadSucceeded;
		public CBusUnitLogic UnitLogic;
		/// <summary>
		/// Filled through an out argument by LoadUnit. While it is null, defaults, CRC
		/// recalculation, bitfield expansion and tag lookups all return early or are skipped.
		/// </summary>
		public XDocument UnitSpec;
		/// <summary>
		/// Set true in LoadUnit only after a matching database unit loads successfully. It is then
		/// passed to LoadNWUnit together with the database CRC bytes and spec.
		/// </summary>
		protected bool ReadyToUseCRCCheckBytes;

		protected readonly string _strNetworkAddress = "";
		protected readonly string _strProjectName = "";
		/// <summary>
		/// When non-empty, ToString returns this caption instead of the base text.
		/// </summary>
		public string CBusIdentificationCaption = "";
        string _application;
        string _application2;
        string _project = "";
        string _unitName = "";
        /// <summary>
        /// Assigned to SetProgressHandler immediately before the factory load and save calls, which
        /// receive it as their progress callback.
        /// </summary>
        protected CGateCommunicatorFactory.LoadSaveProgressCallBack SetProgressCallback;
        /// <summary>
        /// Optional listener; SetProgressHandler invokes it with the current progress when it is
        /// set.
        /// </summary>
        public Action<int> ReportProgress = null;
        /// <summary>
        /// Built in the constructor as "!" plus the OID, with "/db/" put in front for database
        /// units, so OID "123" on a database unit gives "/db/!123".
        /// </summary>
        public string UnitOIDAddress = "";
			
		/// <summary>
		/// The empty default is passed as the spec file name to every LoadDBUnit and LoadNWUnit
		/// call unless a subclass overrides it.
		/// </summary>
		virtual protected string UnitSpecFileName() { return String.Empty; }
        #endregion

		public List<CBusBaseChannel> Channels { get; set; }

		/// <summary>
		/// Leaves Network and PPAttributes unassigned, so GetPPAttribute returns null until
		/// PPAttributes is set.
		/// </summary>
		public CBusBaseModel()
		{
			StrUnitAddress = "";
			PSyncTime = "";
			ShortName = "";
            PatchVersion = "";
			FirmwareVersion2 = "";
			Description = "";
			UnitType = "";
			UnitName = "";
			SerialNumber = "";
			FirmwareVersion = "";
			CatalogNumber = "";
			LoadSaveProgress = new LoadSaveProgressReport() { Progress = 0 };
			Channels = new List<CBusBaseChannel>();//Channels Are added from the CBusDeviceFactoryCommunicator
		}

		/// <summary>
		/// FullPath takes the form "//project/network/p/unit", for example "//P/254/p/12". Database
		/// units start with progress at 100. When no network is supplied, a new CBusNetwork is
		/// created for the same project and network.
		/// </summary>
		public CBusBaseModel(string strProjectName, string strNetworkAddress, string strUnitAddress, string strOID, bool bDatabaseUnit, ICBusNetwork network, string strUnitCaption = "")
		{
			PSyncTime = "";
			ShortName = "";
            PatchVersion = "";
			FirmwareVersion2 = "";
			CBusIdentificationCaption = strUnitCaption;
			Description = "";
			UnitType = "";
			UnitName = "";
			SerialNumber = "";
			FirmwareVersion = "";
			CatalogNumber = "";
			LoadSaveProgress = new LoadSaveProgressReport() { Progress = 0 };
			Channels = new List<CBusBaseChannel>();//Channels Are added from the CBusDeviceFactoryCommunicator
			_strProjectName = strProjectName;
			_strNetworkAddress = strNetworkAddress;
			StrUnitAddress = strUnitAddress;
			OID = strOID;
            UnitOIDAddress = "!" + OID;
			
			if (bDatabaseUnit)
			{
				UnitOIDAddress = "/db/" + UnitOIDAddress;
				LoadSaveProgress.Progress = 100;
			}
			DatabaseUnit = bDatabaseUnit;

			FullPath = "//" + strProjectName + "/" + strNetworkAddress + "/p/" + strUnitAddress;
			if (network == null) { Network = new CBusNetwork(_strProjectName,_strNetworkAddress, true); }
			else { Network = network; }
			PPAttributes = new List<PPAttribute>();
		}
		#region PP Properties

		public ICBusNetwork Network { get; set; }

		[DBSave]
		[DBLoad]
		public string Description {get;set;}
		
		[DBLoad]
		[NWLoad]		
		[Alias("Type")]
		[DBSave]
		public string UnitType { get; set; }
		
		[DBLoad]
		[DBSave]
		public string UnitName 
		{ 
			get
			{
				if (!DatabaseUnit)
				{
					PPAttribute unitNameAttribute = GetPPAttribute("UnitName");
					if (unitNameAttribute!= null && unitNameAttribute.Value != null) // know it should exist 
					{
						string trimmedUnitName = unitNameAttribute.Value.TrimEnd();
						if (trimmedUnitName.Length > 0) { SyncTagNameToUnitNameIfEmpty(trimmedUnitName); }
						return trimmedUnitName;
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					return _unitName;
				}	
			}
			// Writes both the backing field and the attribute when it exists, so the name reads
			// back the same whichever source DatabaseUnit selects.
			set 
			{
				_unitName = value; 
				PPAttribute unitNameAttribute = GetPPAttribute("UnitName");
				if (unitNameAttribute != null) { unitNameAttribute.Value = value; }
				if (!String.IsNullOrEmpty(value)) { SyncTagNameToUnitNameIfEmpty(value); }
			}
		}

		/// <summary>
		/// Replaces TagName only when it is empty or still "NEWUNIT", so a tag that was already set
		/// is never overwritten by the unit name.
		/// </summary>
		private void SyncTagNameToUnitNameIfEmpty(string unitNameToSet)
		{
			if (TagName.Equals("NEWUNIT") || TagName.Length == 0)
			{
				TagName = unitNameToSet;
				NotifyPropertyChanged(TagName);//this is to make sure tag name gets updated in syncdbelements, this will keep the two in synch after loading unit
			}
		}

		[NWLoad]
		[DBLoad]
		[DBSave]
		[Alias("Serial")]
		public string SerialNumber { get; set; }

		/// <summary>
		/// The getter returns empty for a null or empty SerialNumber and otherwise lets PPHelper
		/// format it.
		/// </summary>
		public string FormattedSerialNumber
		{
			get
			{
				if (string.IsNullOrEmpty(SerialNumber))
				{
					return string.Empty;
				}
				else
				{
					return PPHelper.FormatSerialNumber(SerialNumber);
				}
			}
			// Left-pads with zeros to 12 characters, then splits after the 8th, so "12345" becomes
			// "000000012345" and then "00000001.2345". Input longer than 12 keeps only characters
			// 0 to 11, so "12345678901234" gives "12345678.9012".
			set
			{
				string toSet = value;
				while (toSet.Length < 12) { toSet = '0' + toSet; }
				toSet = string.Format("{0}.{1}", toSet.Substring(0, 8), toSet.Substring(8, 4));
				SerialNumber = toSet;
			}
		}

		[DBLoad]
		[Alias("Version")]
		[NWLoad]
		[DBSave]
		public string FirmwareVersion { get; set; }

		[NWLoad]
		[Alias("Version2")]
		[DBLoad]
		public string FirmwareVersion2 { get; set; }
		
		[DBSave]
		[NWLoad]
		[DBLoad]
		public string CatalogNumber { get; set; }

		[NWLoad]
		public string Application
		{
			// On both get and set, a value that parses as an integer is passed to
			// Network.GetApplicationByAddress with true, and the result is discarded. Non-numeric
			// values skip that call.
			get
			{
                int addr = 0;
                if (int.TryParse(_application, out addr)) { Network.GetApplicationByAddress(addr, true); }
				return _application;
			}
            set
            {
                int addr = 0;
                if (int.TryParse(value, out addr)) { Network.GetApplicationByAddress(addr, true); }
				_application = value;
            }
		}

		[NWLoad]
		public string Application2
		{
			get
			{
                int addr = 0;
                if (int.TryParse(_application2, out addr)) { Network.GetApplicationByAddress(addr, true); }
				return _application2;
			}
			set 
			{
                int addr = 0;
                if (int.TryParse(value, out addr)) { Network.GetApplicationByAddress(addr, true); }
				_application2 = value; 
			}
		}

		[NWLoad]
		public string ClassName {get;set;}

		[NWLoad]
		public string ErrorFlag {get;set;}

		[NWLoad]
		public string LearnEnable { get; set; }

		[NWLoad]
		public string NetVoltage { get; set; }
		
		[NWLoad]
		public string PatchVersion { get; set; }

		[NWLoad]
		public string Project
		{
			// The PP attribute takes precedence over the backing field when it exists. The setter
			// writes both, so the backing field is the fallback if the attribute list lacks
			// "Project".
			get
			{
                PPAttribute projectAttribute = GetPPAttribute("Project");
                if (projectAttribute != null) { return projectAttribute.Value; }
                else { return _project; }
			}
            set
            {
                PPAttribute projectAttribute = GetPPAttribute("Project");
                if (projectAttribute != null) { projectAttribute.Value = value; }
                _project = value;
            }
		}

		[NWLoad]
		public string PSyncTime { get; set; }

		[NWLoad]
		public string ShortName { get; set; }

        public LoadSaveProgressReport LoadSaveProgress { get; set; }

		public void ResetLoadSaveProgress()
		{
			LoadSaveProgress.Progress = 0;
		}
#endregion
        
        #region PPAttribute Properties

		[IgnorePropertyForXML]
		public List<PPAttribute> PPAttributes { get; set; }

		#endregion

		#region Network Properties

		/// <summary>
		/// Reads straight through to Network, so a model whose Network has not been set cannot
		/// supply applications.
		/// </summary>
		public BindingList<CBusApplication> Applications {get {return Network.Applications;}}
		#endregion

		#endregion

		#region Methods

		virtual protected void PopulateAllLists() { return; }

        /// <summary>
        /// Updates an existing attribute in place. A new one is appended only when bCreate is true;
        /// otherwise an unknown name is silently ignored. The lookup still logs an error for the
        /// missing name even when the attribute is then created.
        /// </summary>
        protected void SetPPAttibuteValue(string strAttributeName, string strAttributeValue, bool bCreate = true)
        {
            PPAttribute attr = GetPPAttribute(strAttributeName);

            if (attr != null)
            {
                attr.Value = strAttributeValue;
            }
            else
                if (bCreate == true)
                {
                    attr = new PPAttribute()
                    {
                        Name = strAttributeName,
                        Value = strAttributeValue
                    };

                    PPAttributes.Add(attr);
                }

        }

        /// <summary>
        /// Returns the first attribute whose name matches exactly, so with duplicate names the
        /// later ones are never reached. It returns null without logging when the list is unset,
        /// and logs an error when the name is not found.
        /// </summary>
        public PPAttribute GetPPAttribute(string strName)
        {
            if (PPAttributes == null) { return null; }
            // ReSharper disable once PossibleNullReferenceException
            PPAttribute p = PPAttributes.FirstOrDefault(ppAttribute => ppAttribute.Name == strName);
            if (p == null) { Log.Error("PPatt " + strName + " couldnt be found"); }
            return p;
        }

        public override string ToString()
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
        /// The base class parses the XML, then each PP element is merged by its Name attribute:
        /// existing attributes get the new Value and unknown names are appended. Elements without
        /// attributes are skipped. Initialise mode covers the whole merge.
        /// </summary>
        public override XmlDocument ReadXmlData(string strXML)
        {
            PPAttribute.bInitialiseMode = true;
            XmlDocument myXmlDocument = base.ReadXmlData(strXML);

			PPAttribute ppAttr;
            XmlNodeList ppList = myXmlDocument.GetElementsByTagName("PP");

            foreach (XmlNode myNode in ppList)
            {
                if (myNode.Attributes != null)
                {
                    ppAttr = GetPPAttribute(myNode.Attributes["Name"].Value);

                    if (ppAttr == null)
                    {
                        ppAttr = new PPAttribute()
                        {
                            Name = myNode.Attributes["Name"].Value,
                            Value = myNode.Attributes["Value"].Value
                        };
                        
                        PPAttributes.Add(ppAttr);
                    }
                    else
                    {
                        ppAttr.Value = myNode.Attributes["Value"].Value;
                    }
                }
            }
            PPAttribute.bInitialiseMode = false;
            return (myXmlDocument);
        }

        /// <summary>
        /// Returns whether the factory load succeeded; LoadSucceeded records the same value and
        /// progress is forced to 100 either way.
        /// </summary>
        public bool LoadUnit()
        {
            bool bReturn = false;
            Dictionary<string, string> getParas;
            Dictionary<string, string> reportPpValueParas;

            if (DatabaseUnit)
            {                
                // This path omits the "/p/" segment that FullPath contains.
                string strUnitPath = string.Format("//{0}/{1}/{2}",_strProjectName,_strNetworkAddress,StrUnitAddress);
				// The unit spec is requested when either hook wants it, because later CRC saves
				// need UnitSpec even if the subclass does not otherwise use the spec.
				bReturn = CGateCommunicatorFactory.LoadDBUnit(strUnitPath,out getParas, out reportPpValueParas, WantToLoadUnitSpec() || WantToUseCRCCheckInNetworkLoading(), out UnitSpec, UnitSpecFileName());
                if(bReturn)SetProperties(typeof(DBLoadAttribute), getParas);
            }
            else
            {
                List<Dictionary<string, string>> getParasForAllChannels;
                Dictionary<string, string> crcBytesInDb = null;
                XDocument dbUnitSpec = null;
                // Before reading the network unit, a database unit with the same address, type and
                // serial is loaded to obtain its CRC bytes and spec. These are passed to
                // LoadNWUnit, and ReadyToUseCRCCheckBytes records whether that load worked.
                if (WantToUseCRCCheckInNetworkLoading() && HasSameDbUnit(true))
                {
                    Dictionary<string, string> dbGetParas;
                    string dbUnitPath = string.Format("//{0}/{1}/{2}", _strProjectName, _strNetworkAddress, StrUnitAddress);
					if (CGateCommunicatorFactory.LoadDBUnit(dbUnitPath, out dbGetParas, out crcBytesInDb, true, out dbUnitSpec,UnitSpecFileName()))
                    {
                        ReadyToUseCRCCheckBytes = true;
                    }
                }
                
                SetProgressCallback = SetProgressHandler;
                string strUnitPath = string.Format("//{0}/{1}/{2}", _strProjectName, _strNetworkAddress, StrUnitAddress);
                bReturn = CGateCommunicatorFactory.LoadNWUnit(strUnitPath, out getParas, out reportPpValueParas, out getParasForAllChannels, WantToLoadUnitSpec(), out UnitSpec, UnitSpecFileName(),ReadyToUseCRCCheckBytes,dbUnitSpec,GetMappingCRCByteToParameterTag(),crcBytesInDb,WantToUseCRCCheckInNetworkLoading(),SetProgressCallback);
                // Runs before the success check and before SetProperties. The database
                // CatalogNumber therefore replaces the network one in getParas, while TagName and
                // Description are set directly. Only address and type have to match here, not the
                // serial.
                if (HasSameDbUnit(false)) { LoadDbOnlyParametersForNetworkUnit(ref getParas); }
                if(bReturn)
                {
                    SetProperties(typeof(NWLoadAttribute), getParas);
                    // Each per-channel dictionary becomes a new CBusBaseChannel appended to
                    // Channels. The list is not cleared first, so calling this again adds another
                    // set.
                    foreach (Dictionary<string, string> channelGetParas in getParasForAllChannels)
                    {
                        CBusBaseChannel tempChannel = new CBusBaseChannel();
                        tempChannel.SetProperties(typeof(NWLoadAttribute), channelGetParas);
                        Channels.Add(tempChannel);
                    }
                }
            }

            if(bReturn)
            {
                // PP values are merged only on success, and AfterLoadPPData then turns off
                // initialise mode and populates subclass lists.
                ReadPPData(reportPpValueParas);
                AfterLoadPPData();
            }
			LoadSucceeded = bReturn;
            SetProgressHandler(100, 100);
            return bReturn;
        }

    /// <summary>
    /// Stores both values on LoadSaveProgress, forwards the current value to ReportProgress if one
    /// is set, and logs both values at debug level.
    /// </summary>
    protected void SetProgressHandler(int curProgress, int uptoProgress)
    {
        LoadSaveProgress.Progress = curProgress;
        LoadSaveProgress.UpToProgress = uptoProgress;
                if (ReportProgress != null) { ReportProgress(LoadSaveProgress.Progress); }
                Log.Debug("CurProgress:"+curProgress);
        Log.Debug("UpToProgress:" + uptoProgress);
        }

  
       
       /// <summary>
       /// Uses the "network/p/unit" path for DBGet. A null or empty database value leaves the
       /// current value alone. CatalogNumber is routed through getParas so the following
       /// SetProperties applies it, while TagName and Description are assigned immediately.
       /// </summary>
       protected void LoadDbOnlyParametersForNetworkUnit(ref Dictionary<string, string> getParas)
        {
            string strUnitPath = _strNetworkAddress + "/p/" + StrUnitAddress;

            string parameter = "CatalogNumber";
            string parameterVal = CGateCommunicatorFactory.DBGet(strUnitPath, parameter);
            if (!string.IsNullOrEmpty(parameterVal))
            {
                if (getParas.ContainsKey(parameter))
                {
                    getParas[parameter] = parameterVal;
                }
                else
                {
                    getParas.Add(parameter, parameterVal);
                }
            }

            parameter = "TagName";
            parameterVal = CGateCommunicatorFactory.DBGet(strUnitPath, parameter);
            if (!string.IsNullOrEmpty(parameterVal))
            {
                TagName = parameterVal;
            }

            parameter = "Description";
            parameterVal = CGateCommunicatorFactory.DBGet(strUnitPath, parameter);
            if (!string.IsNullOrEmpty(parameterVal))
            {
                Description = parameterVal;
            }
        }

		/// <summary>
		/// Returns false if any attempted database or network write fails. When both saves are
		/// requested and the database write fails, the network write is not attempted at all,
		/// because the network call is guarded by the combined result.
		/// </summary>
		public bool SaveUnit(bool saveDb, bool saveNw, bool saveForGlobalProgramming,List<string> allowedPpNameForGlobalProgramming, bool saveEntireUnit = false)
		{
            Log.Info("Saving Unit");
			// Suspends notifications until AfterSavePPData runs at the end, on both the success
			// and failure paths.
			BeforeSavePPData(saveDb, saveNw);

            LoadSaveProgress.Progress = 0;
			bool bReturn = true;
			Dictionary<string, string> ppSetDBParas = new Dictionary<string, string>();
			Dictionary<string, string> ppSetNWParas = new Dictionary<string, string>();
			List<string> tagsWithoutSpecChange = new List<string>();
            List<string> tagsSetToDefault = new List<string>();
            // The CRC pre-pass runs only when the subclass enables CRC checks, a spec was loaded
            // and the whole unit is not being forced out.
            if (WantToUseCRCCheckInNetworkLoading() && UnitSpec != null && !saveEntireUnit)
			{
				if (DatabaseUnit)
				{
					if (saveNw)
					{
                        Dictionary<string, string> crcBytes;
						// For a database unit going to the network, the network's current CRC
						// bytes are read. Mapping keys are CRC attribute names and values are
						// tags. A tag is treated as unchanged when its local CRC attribute is not
						// flagged and equals the network value. A network CRC of "0xff 0xff" marks
						// the tag as set to defaults.
						if (CGateCommunicatorFactory.LoadCRCParametersFromNWUnit(string.Format("//{0}/{1}/{2}", _strProjectName, _strNetworkAddress, StrUnitAddress),out crcBytes,UnitSpec))
						{
							foreach(var kvp in GetMappingCRCByteToParameterTag())
							{
								var crcAttribute = GetPPAttribute(kvp.Key);
                                if (crcAttribute != null && !crcAttribute.HasBeenChanged && crcBytes.ContainsKey(crcAttribute.Name) && crcBytes[crcAttribute.Name].Equals(crcAttribute.Value)) { tagsWithoutSpecChange.Add(kvp.Value); }
                                if (crcAttribute != null && crcBytes.ContainsKey(crcAttribute.Name) && (crcBytes[crcAttribute.Name].Equals("0xff 0xff"))) { tagsSetToDefault.Add(kvp.Value); }
                            }
						}
					}
				}
				// Recalculated CRC attributes whose value differs are flagged changed, so the loop
				// below includes them in the save.
				CalculateCRCForPPAttributes();
                Log.Info("Recalculated CRC");
			}
			// For a database unit, changed or forced attributes go to both the database and
			// network dictionaries, and unchanged ones go to the network only, unless they are
			// skipped below. For a network unit, every attribute goes to the database dictionary
			// and only changed or forced ones go to the network dictionary.
			foreach (PPAttribute appAttribute in PPAttributes)
			{
				if (DatabaseUnit)
				{
					if (appAttribute.HasBeenChanged || saveEntireUnit)
					{
						ppSetDBParas.Add(appAttribute.Name, appAttribute.Value);
						ppSetNWParas.Add(appAttribute.Name, appAttribute.Value);
					}
					else
					{                        
						if (WantToUseCRCCheckInNetworkLoading())
						{
							if (saveNw && UnitSpec != null)
							{
                                // An unchanged parameter is dropped from the network save when its
                                // tag's CRC matched the network copy. It is also dropped when its
                                // tag shows defaults on the network and its value equals the spec
                                // default, compared without regard to case.
                                if (ParameterHasTag(appAttribute.Name,tagsWithoutSpecChange)) { continue; }
                                if (ParameterHasTag(appAttribute.Name, tagsSetToDefault))
                                {
                                    var defalutValue = GetDefaultValue(appAttribute.Name);
                                    if (defalutValue != null && defalutValue.Equals(appAttribute.Value, StringComparison.InvariantCultureIgnoreCase)) { continue; }
                                }
							}
						}
						ppSetNWParas.Add(appAttribute.Name, appAttribute.Value);	
					}
				}
				else
				{
					if (appAttribute.HasBeenChanged || saveEntireUnit)
					{
						ppSetNWParas.Add(appAttribute.Name, appAttribute.Value);
					}
					ppSetDBParas.Add(appAttribute.Name, appAttribute.Value);
				}

			}
			// Removing the key is harmless when it is absent, and it runs for every save.
			ppSetNWParas.Remove("SerialNumber");//Cannot set serial number on network unit

            // Adds the other fields that share each saved bitfield's address, so the write covers
            // the whole address and not only the changed bits.
            if (WantToUseCRCCheckInNetworkLoading() && UnitSpec != null)
            {
                if(DatabaseUnit)
                {
                    if (saveDb) { EnsureBitfieldValuesAreSaved(ppSetDBParas); }
                }
                if (saveNw) { EnsureBitfieldValuesAreSaved(ppSetNWParas); }
            }
                
            if (saveDb)
			{
				Dictionary<string, string> setParasNames = null;
				// For a normal save, the DBSave-tagged properties are written along with the PP
				// values.
				if (!saveForGlobalProgramming)
				{
					setParasNames = GetProperties(typeof(DBSaveAttribute));
					bReturn = CGateCommunicatorFactory.SaveDBUnit("//" + _strProjectName + "/" + _strNetworkAddress + "/" + StrUnitAddress, setParasNames, ppSetDBParas);
					if (!bReturn) { Log.Error("CGateCommunicatorFactory.SaveDBUnit failed when not saving global programming!"); }
				}
				else
				{
					// For global programming, only allowed PP names are kept, no property names
					// are passed, and "GlobalParameterCRC" is added as "0x0 0x0". When nothing is
					// left after filtering, the database write is skipped and bReturn stays true.
					List<string> keyToRemove = new List<string>();
					foreach (var item in ppSetDBParas)
					{
                        if (!allowedPpNameForGlobalProgramming.Contains(item.Key))
					    {
 					         keyToRemove.Add(item.Key);
					    }					
					}
					foreach (var item in keyToRemove)
					{
                        ppSetDBParas.Remove(item);
					}

					if (ppSetDBParas.Count > 0)
					{
						ppSetDBParas.Add("GlobalParameterCRC", "0x0 0x0");
						bReturn = CGateCommunicatorFactory.SaveDBUnit("//" + _strProjectName + "/" + _strNetworkAddress + "/" + StrUnitAddress, setParasNames, ppSetDBParas);	
						if (!bReturn) { Log.Error("CGateCommunicatorFactory.SaveDBUnit failed when saving global programming!"); }
					}
				}
			}
			if (saveNw)
			{
				// Network writes happen only outside global programming. The subclass hook can add
				// mandatory parameters to the dictionary first.
				if (!saveForGlobalProgramming)
				{
					AddMandatoryPpParamsForSavingToNetwork(ppSetNWParas);
                    SetProgressCallback = SetProgressHandler;
					bReturn = bReturn && CGateCommunicatorFactory.SaveNWUnit("//" + _strProjectName + "/" + _strNetworkAddress + "/" + StrUnitAddress, ppSetNWParas,SetProgressCallback);
					if (!bReturn) { Log.Error("CGateCommunicatorFactory.SaveNWUnit failed!"); }
				}
			}
			// Change flags are cleared only after a fully successful save to both targets, so a
			// partial save leaves every attribute flagged for the next attempt.
			if (saveDb)
			{
				if (saveNw)
				{
					if (bReturn) { foreach (PPAttribute appAttribute in PPAttributes) { appAttribute.HasBeenChanged = false; } }
				}
			}	
		
			AfterSavePPData();
            SetProgressHandler(100, 100);
			return bReturn;
		}
        /// <summary>
        /// Hook that does nothing by default; subclasses use it to add required parameters to the
        /// network dictionary before SaveNWUnit.
        /// </summary>
        virtual protected void AddMandatoryPpParamsForSavingToNetwork(Dictionary<string, string> ppSetNWParas) {}
		private void SetAffectedCrcToZeroForGlobalProgramming(Dictionary<string, string> ppDbSetParams)
		{
			
			var mappingCrcToTag = GetMappingCRCByteToParameterTag();
			foreach (KeyValuePair<string, string> item in ppDbSetParams)
			{
				string tag = GetTagNameForPp(item.Key);
                if (!string.IsNullOrEmpty(tag))
				{
					string crcToSetZero = mappingCrcToTag.FirstOrDefault(x => x.Value.Equals(TagName)).Key;
                    if (!string.IsNullOrEmpty(crcToSetZero) && !ppDbSetParams.ContainsKey(crcToSetZero))
					{
						ppDbSetParams.Add(crcToSetZero, "0x0 0x0");
					}
				}
			}
		}

        public bool ShouldAlsoSaveDLt { get; set; }

        /// <summary>
        /// Returns false by default, so only subclasses that override it ever save a DLT.
        /// </summary>
        virtual public bool SaveDlt(bool waitBeforeStart) { return false; }

		/// <summary>
		/// This path omits the "/p/" segment that FullPath contains.
		/// </summary>
		protected string GetFullPath() {
			return "//" + _strProjectName + "/" + _strNetworkAddress + "/" + StrUnitAddress;
		}
		
		/// <summary>
		/// Uses the first spec Param with a matching Name and returns its DefaultValue after
		/// PPHelper formatting. Returns null when there is no spec, no such parameter or no
		/// default.
		/// </summary>
		private string GetDefaultValue(string ppaName)
		{
			if (UnitSpec == null) { return null; }
			var specGetParaNames = from e1 in UnitSpec.Descendants("Param") where (string)e1.Element("Name") == ppaName select e1;

            if (specGetParaNames.Any())
			{
				XElement param = specGetParaNames.First();
				if (param.Element("DefaultValue")!=null)
				{
					string defaultValue = (string)param.Element("DefaultValue");
					return PPHelper.FormatValueFromUnitSpec(defaultValue);
				}
			}
			return null;
		}

		/// <summary>
		/// The factory resets the unit, either the database copy or the network one depending on
		/// DatabaseUnit. Returned values are merged in only for attributes that already exist, and
		/// only values that actually differ are flagged changed. If the reset call fails, the
		/// method returns false and leaves every attribute untouched.
		/// </summary>
		public bool PpResetToDefaults()
		{
			Dictionary<string,string> reportPpValueParas = null;
			string path = GetFullPath();
			if (!CGateCommunicatorFactory.PpResetUnitToDefaults(path, out reportPpValueParas, DatabaseUnit)) { return false; }
			PPAttribute.bInitialiseMode = true;
			foreach (var keyVal in reportPpValueParas)
			{
				var ppName = keyVal.Key;
				PPAttribute pp = GetPPAttribute(ppName);
				if (pp != null)
				{
					var ppValue = keyVal.Value;
					if (!ppValue.Equals(pp.Value))
					{
						pp.Value = ppValue;
						pp.HasBeenChanged = true;
					}
				}
			}
			PPAttribute.bInitialiseMode = false;
			return true;
		}

		/// <summary>
		/// Works purely from UnitSpec, without any communicator call, and returns false when no
		/// spec is loaded. For KEYGL5 units, names in the exclusion list keep their values.
		/// </summary>
		public bool ResetToDefaults()
		{
			if (UnitSpec == null)
				return false;

			PPAttribute.bInitialiseMode = true;
			PPAttribute attribute;
			foreach (XElement param in UnitSpec.Descendants("Param"))
			{
				var nameOnSpec = (string)param.Element("Name");
				var defaultvalue = (string)param.Element("DefaultValue");//received from edlt will come in this format. we will strip the '+' from value later
                if (UnitType == "KEYGL5" && EDLT.Utilities.EdltPpParameters.ExcludeParametersForReset.Contains(nameOnSpec)) { continue; }
				attribute = GetPPAttribute(nameOnSpec);
				if (attribute!=null)
				{
					var testValue = attribute.Value;
                    // UnitName is compared raw. Other parameters use the formatted default, and
                    // the current value gets a "0x" prefix for comparison only, so a stored "1f"
                    // is compared as "0x1f".
                    if(!nameOnSpec.Equals("UnitName"))//do not do anything to unit name
                    {
                        defaultvalue = PPHelper.FormatValueFromUnitSpec(defaultvalue);
                        if (!testValue.StartsWith("0x"))
                        {
                            testValue = "0x" + testValue;
                        }
                    }						
					if (!defaultvalue.Equals(testValue))
					{
                        //EdlLabe is not Wristband/symboltype is not 0xff in cgate4dll
                        if (nameOnSpec.EndsWith("WidgetType") && testValue.Equals("0x0") && defaultvalue.Equals("0xff"))
                        {
                            continue;
                        }
                        else
                        {
                            // The formatted default is stored, and the attribute is flagged so the
                            // next save writes it.
                            attribute.Value = defaultvalue;
						attribute.HasBeenChanged = true;
                        }
						
					}
				}
			
			}
			// Initialise mode is turned off again before this method returns.
			PPAttribute.bInitialiseMode = false;
			return (true);
		}

		public bool ClearEdltLabel()
		{
			// Uses the "network/p/unit" path.
			return (CGateCommunicatorFactory.ClearEdltLabel(_strNetworkAddress + "/p/" + StrUnitAddress));
		}

		/// <summary>
		/// Example: spec params A and B share one Address and A has a BitAddress. If only A is
		/// being saved, B is added with its current attribute value. Entries that are already
		/// present are never overwritten.
		/// </summary>
		private void EnsureBitfieldValuesAreSaved(Dictionary<string, string> savingPpList)
		{
			#region BitField
			if (UnitSpec == null) { return; }
			var parametersWithBits = from e1 in UnitSpec.Descendants("Param") where ((e1.Elements("BitAddress")).Any()) select e1;
			string name;
			string address;
			PPAttribute tempAttr;
			foreach (var item in parametersWithBits)
			{
				name = (string)item.Element("Name");
				if (savingPpList.ContainsKey(name))//parameter is on birfield. should add the other values as well.
				{
					address = (string)item.Element("Address");
					var parametersWithSameAddress = from e1 in UnitSpec.Descendants("Param") where ((string)e1.Element("Address") == address && (string)e1.Element("Name") != name) select e1;
					foreach (var param in parametersWithSameAddress)
					{
						string field = (string)param.Element("Name");
						if (!savingPpList.ContainsKey(field))
						{
							tempAttr = GetPPAttribute(field);
							savingPpList.Add(tempAttr.Name, tempAttr.Value);
						}
					}
				}
			}
			#endregion
		}

        /// <summary>
        /// Returns true only when the first spec Param with this name has a Tag element whose text
        /// is in tagList. Without a spec or a matching Param it returns false.
        /// </summary>
        bool ParameterHasTag(string parameterName,List<string> tagList)
        {
            if (UnitSpec == null) { return false; }
            var specInfoForPP = from e1 in UnitSpec.Descendants("Param") where (string)e1.Element("Name") == parameterName select e1;
            if (specInfoForPP.Any())
            {
				XElement param;
				param = specInfoForPP.First();
                if (param.Element("Tag") != null)
                {
                    string tag = (string)param.Element("Tag");
                    if (tagList.Contains(tag)) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the Tag text of the first spec Param with this name, or empty when there is no
        /// spec, no Param or no Tag.
        /// </summary>
        string GetTagNameForPp(string pPName)
        {
            if (UnitSpec == null) { return string.Empty; }
			var specInfoForPP = from e1 in UnitSpec.Descendants("Param") where (string)e1.Element("Name") == pPName select e1;
			if (specInfoForPP.Any())
			{
				XElement param;
				param = specInfoForPP.First();

				if (param.Element("Tag") != null)
				{
					string tag = (string)param.Element("Tag");
					return tag;
				}
			}
			return string.Empty;
        }

        /// <summary>
        /// First writes every attribute that has a spec entry into one zero-filled 9216-byte image.
        /// Only then does it run CRC-16-CCITT over each mapped CRC byte's range and over
        /// "OverallCRC".
        /// </summary>
        void CalculateCRCForPPAttributes()
        {
			if (UnitSpec == null) { return; }
            byte[] memoryBlock = new byte[9216]; //size to hold the whole payload memory. currently her for CLA only 0.5k will be used. we can limit the size, if memory allocation is a concern.
            
			IEnumerable<XElement> matchingParams;
			XElement param;
            foreach (var ppa in PPAttributes)
            {
                matchingParams = from e1 in UnitSpec.Descendants("Param") where (string)e1.Element("Name") == ppa.Name select e1;
                if (matchingParams.Any())
                {
                    param = matchingParams.First();
                    PPHelper.SetMemoryFromParamStringValue(ref memoryBlock, param, ppa.Values, ppa.Value);
                }
            }
            
            List<string> crcParameters = GetMappingCRCByteToParameterTag().Keys.ToList();
            crcParameters.Add("OverallCRC");
			foreach (var crcPPName in crcParameters)
			{
				var crcPP = GetPPAttribute(crcPPName);
				if (crcPP != null) {
					int startAddr;
					int length;
					if (GetMemoryRangeForCRCParameter(crcPPName, out startAddr, out length))
					{
						var crcValue = Crc16Ccitt.checkCrc16(memoryBlock, startAddr, length);
						// Formats as the high byte then the low byte in lowercase hex without
						// padding, so 0x1a2b gives "0x1a 0x2b" and 0x0005 gives "0x0 0x5".
						string crcString = string.Format("0x{0:x} 0x{1:x}", (byte)(crcValue >> 8), (byte)(crcValue & 0xff));
						// An attribute is flagged changed only when its text differs, so an
						// unchanged CRC does not force a write.
						if (!crcPP.Value.Equals(crcString))
						{
							crcPP.Value = crcString;
							crcPP.HasBeenChanged = true;
						}
					} else {
						// A CRC name with no memory range, or with no matching attribute, aborts
						// the whole save by throwing.
						throw new Exception("CalculateCRCForPPAttributes can't find memory range for CRC byte: " + crcPPName);
					}
				} else {
					throw new Exception("CalculateCRCForPPAttributes can't find PPAttribute for CRC byte: " + crcPPName);
				}
			}
        }

        /// <summary>
        /// The defaults turn off spec loading and CRC handling. The range default reports failure
        /// with -1 for both outputs.
        /// </summary>
        virtual protected bool WantToLoadUnitSpec() { return false; }
        virtual protected bool WantToUseCRCCheckInNetworkLoading() { return false; }
        virtual protected Dictionary<string, string> GetMappingCRCByteToParameterTag() { return null; }
        virtual protected bool GetMemoryRangeForCRCParameter(string crcParameterName, out int startAddress, out int length) { startAddress = -1; length = -1; return false; }

        /// <summary>
        /// Always returns false for database units. Otherwise it requires the database Address to
        /// equal StrUnitAddress and the database UnitType to equal the network Type. When asked, it
        /// also requires the PPHelper-formatted serial numbers to match.
        /// </summary>
        protected bool HasSameDbUnit(bool compareSerialNumber)
        {
            if (!DatabaseUnit)
            {
                string dbUnitAddress = CGateCommunicatorFactory.DBGet(_strNetworkAddress + "/p/" + StrUnitAddress, "Address");
                if (dbUnitAddress.Equals(StrUnitAddress))
                {
                    string dbUnitType = CGateCommunicatorFactory.DBGet(_strNetworkAddress + "/p/" + StrUnitAddress, "UnitType");
                    string nwUnitType = CGateCommunicatorFactory.Get(_strNetworkAddress + "/p/" + StrUnitAddress, "Type");
                    if (dbUnitType.Equals(nwUnitType))
                    {
                        if (compareSerialNumber)
                        {
                            string dbUnitSerialNumber = CGateCommunicatorFactory.DBGet(_strNetworkAddress + "/p/" + StrUnitAddress, "SerialNumber");
                            string nwUnitSerialNumber = CGateCommunicatorFactory.Get(_strNetworkAddress + "/p/" + StrUnitAddress, "SerialNumber");
                            dbUnitSerialNumber = PPHelper.FormatSerialNumber(dbUnitSerialNumber);
                            nwUnitSerialNumber = PPHelper.FormatSerialNumber(nwUnitSerialNumber);
                            if (dbUnitSerialNumber.Equals(nwUnitSerialNumber))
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
        /// Mirror of HasSameDbUnit for database units, checking that the network Address, the types
        /// and optionally the formatted serials agree. It always returns false for network units.
        /// </summary>
        public bool HasSameNetworkUnit(bool compareSerialNumber)
        {
            if (DatabaseUnit)
            {
                string nwUnitPath = _strNetworkAddress + "/p/" + StrUnitAddress;
                string nwUnitAddress = CGateCommunicatorFactory.Get(nwUnitPath, "Address");
                if (nwUnitAddress.Equals(StrUnitAddress))
                {
                    string dbUnitType = CGateCommunicatorFactory.DBGet(nwUnitPath, "UnitType");
                    string nwUnitType = CGateCommunicatorFactory.Get(nwUnitPath, "Type");
                    if (dbUnitType.Equals(nwUnitType))
                    {
                        if (compareSerialNumber)
                        {
                            string dbUnitSerialNumber = CGateCommunicatorFactory.DBGet(nwUnitPath, "SerialNumber");
                            string nwUnitSerialNumber = CGateCommunicatorFactory.Get(nwUnitPath, "SerialNumber");
                            dbUnitSerialNumber = PPHelper.FormatSerialNumber(dbUnitSerialNumber);
                            nwUnitSerialNumber = PPHelper.FormatSerialNumber(nwUnitSerialNumber);
                            if (dbUnitSerialNumber.Equals(nwUnitSerialNumber))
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
    /// Unknown names are appended as new attributes, each after GetPPAttribute has logged an error
    /// for it. Known names are overwritten, all within initialise mode.
    /// </summary>
    public void ReadPPData(Dictionary<string, string> ppParameters)
    {
      PPAttribute.bInitialiseMode = true;
      PPAttribute ppa;
      foreach(KeyValuePair<string ,string > ppKeyValuePair in ppParameters)
      {
        ppa = GetPPAttribute(ppKeyValuePair.Key);
        if (ppa == null)
        {
          ppa = new PPAttribute() { Name = ppKeyValuePair.Key, Value = ppKeyValuePair.Value };
          PPAttributes.Add(ppa);
        }
        else
        {
          ppa.Value = ppKeyValuePair.Value;
        }
      }
      PPAttribute.bInitialiseMode = false;
    }
        /// <summary>
        /// Paired with AfterSavePPData, which turns notifications back on at the end of SaveUnit.
        /// </summary>
        virtual protected void BeforeSavePPData(bool saveDb,bool saveNw) { suspendNotifications = true; }
		virtual protected void AfterSavePPData() { suspendNotifications = false; }

        /// <summary>
        /// Subclasses that override this should keep turning off initialise mode and calling
        /// PopulateAllLists.
        /// </summary>
        virtual public void AfterLoadPPData() 
        {
            PPAttribute.bInitialiseMode = false; 
            PopulateAllLists();
        }

        /// <summary>
        /// When withPSync is true, a psync is run first and null is returned if it fails. Otherwise
        /// the network value is read directly.
        /// </summary>
        public string GetParameterFromCGate(string parameter, bool withPSync = false)
        {
            if (withPSync)
            {
                if (!DoPSync())
                {
                    return null;
                }
            }
            string nwUnitPath = _strNetworkAddress + "/p/" + StrUnitAddress;
            return CGateCommunicatorFactory.Get(nwUnitPath, parameter);
        }

        /// <summary>
        /// Sends the named action to the unit's "network/p/unit" path and returns the
        /// communicator's success flag; DoQSync works the same way with "qsync".
        /// </summary>
        public bool DoPSync()
        {
            string nwUnitPath = _strNetworkAddress + "/p/" + StrUnitAddress;
            return CGateCommunicatorFactory.Do(nwUnitPath, "psync", 60000);
        }

        public bool DoQSync()
        {
            string nwUnitPath = _strNetworkAddress + "/p/" + StrUnitAddress;
            return CGateCommunicatorFactory.Do(nwUnitPath, "qsync", 60000);
        }

        public string Get(string parameter)
        {
            string nwUnitPath = _strNetworkAddress + "/p/" + StrUnitAddress;
            return CGateCommunicatorFactory.Get(nwUnitPath, parameter);
        }

        #endregion
	}
}
