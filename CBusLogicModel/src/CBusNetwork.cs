/*
 * Models one network of a project. It builds the network's language and application lists from XML
 * loaded for the path "//project/network", and can also fetch project images over a local C-Gate
 * connection and load images listed in an Images\DLTP index. Add, edit, dialog and help requests
 * are not handled here: each public request method passes its arguments to a subscribed event and
 * returns whatever out value the handler supplies. ReadXmlData merges freshly read languages and
 * applications into the existing BindingLists, so entries whose address still matches keep their
 * object. GetApplicationByAddress can ask the UI to create a missing application and then poll
 * with RefreshData, guarded by the shared bContinue flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.CustomAttributes;
using SharpCGateCommunicator;
using SharpLogger;

namespace CBusLogicModel
{
    public class CBusNetwork : CBusBaseObject, ICBusNetwork
    {
        #region Required by W Program

        public bool WaitForRefresh = false;

        /// <summary>
        /// Returns the name of the Languages entry whose address equals DefaultLanguage, and falls
        /// back to "English" when no entry matches, for example before any XML has been read.
        /// </summary>
        public string DefaultLanguageName
        {
            get
            {
                foreach (CBusLanguage lang in Languages)
                {
                    if (lang.AddressAsInt == DefaultLanguage)
                    {
                        return lang.Name;
                    }
                }

                return "English";
            }
        }

        /// <summary>
        /// Starts at 1, the same value ReadXmlData assigns when it has to add the fallback English
        /// entry.
        /// </summary>
        private int defaultLanguage = 1;

        public int DefaultLanguage
        {
            get { return defaultLanguage; }
            // Setting the value it already holds does nothing, so no command is sent twice for the
            // same address.
            set
            {
                if (defaultLanguage != value)
                {
                    defaultLanguage = value;
                    // The command is sent only while Languages raises list-change events.
                    // ReadXmlData turns those events off before it applies the default read from
                    // XML, so loading a value does not echo it back as a set command.
                    if (Languages.RaiseListChangedEvents)
                    {
                        // The wait cursor covers the synchronous handler call and is restored
                        // afterwards; an exception thrown by a handler would leave the wait cursor
                        // showing.
                        Cursor.Current = Cursors.WaitCursor;
                        SendSetDefaultLanguageCommand();
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the current default address, formatted with the invariant culture (for example
        /// "2"), to the SetDefaultLanguage handlers. When none is subscribed, nothing happens.
        /// </summary>
        public void SendSetDefaultLanguageCommand()
        {
            if (SetDefaultLanguage != null)
            {
                SetDefaultLanguage(defaultLanguage.ToString(CultureInfo.InvariantCulture));
            }
        }

        public List<String[]> editedTags = new List<string[]>();

        /// <summary>
        /// Shared guard for GetApplicationByAddress and GetLanguagesByAddress. While one of them is
        /// waiting for a created item it is false, so any other lookup made meanwhile, including
        /// during RefreshData, returns without sending a second creation request.
        /// </summary>
        public bool bContinue = true;
        /// <summary>
        /// Set by the constructor. When false, neither the constructor nor RefreshData contacts the
        /// connection for project images, and DLTP stays empty.
        /// </summary>
        private bool IncludeImages = true;
        /// <summary>
        /// Add handlers report their result through the out string, which the matching request
        /// method then returns to its caller.
        /// </summary>
        public delegate void AddApplicationEvent(string strApplication, out string outStr);

        public delegate void AddGroupEvent(string strApplication, string strGroup, out string outStr);

        public delegate void AddLanguageDelegate(out string newLanguage);

        public delegate void AddLevelEvent(string strApplication, string strGroup, string strLevel, out string outStr);

        /// <summary>
        /// The dialog requests carry all identifiers as strings and expect no result back.
        /// </summary>
        public delegate void DynamicLabelDialogHiddenRequest(string strApplication, string strGroup, string strLevel,
            string FlavourID, string LanguageID);

        public delegate void DynamicLabelDialogRequest(string strApplication, string strGroup, string strLevel,
            string FlavourID, string LanguageID);

        public delegate void DynamicLabelDialogWithoutTextRequest(string strApplication, string strGroup,
            string FlavourID, string LanguageID);

        public delegate void EditApplicationEvent(string strApplication);

        public delegate void EditGroupEvent(string strApplication, string strGroup);

        public delegate void EditLevelEvent(string strApplication, string strGroup, string strLevel);


        public delegate void SetDefaultLanguageDelegate(string languageId);

        public delegate void ShowHelp(string contexId);

        /// <summary>
        /// The lists are created first, so they exist before images and XML are loaded and Dispose
        /// can always enumerate them. For project "P" and network "254", FullPath becomes
        /// "//P/254".
        /// </summary>
        public CBusNetwork(string strProject, string strNetwork, bool bIncludeImages = true)
        {
            // These flags are static, so constructing any network resets them for every
            // CBusApplication instance.
            CBusApplication.AutoAddGroupsMessageShown = false;

            CBusApplication.bAdd = true;
            ProjectName = strProject;
            NetworkAddress = strNetwork;
            FullPath = "//" + strProject + "/" + strNetwork;
            Applications = new BindingList<CBusApplication>();
            Languages = new BindingList<CBusLanguage>();
            // Both image lists start empty, so they are valid even when IncludeImages is false.
            DLTP = new List<KeyValuePair<int, Image>>();
            ProjectImages = new List<KeyValuePair<string, Image>>();
            IncludeImages = bIncludeImages;
            if (IncludeImages)
            {
                ProjectImages = CGateCommunicatorFactory.GetConnection("127.0.0.1", 20123, true).FileDownloadProjectImages(ProjectName);
                LoadChineseCharacterImages();
            }
            LoadXMLData(FullPath);
        }

        /// <summary>
        /// Reads Index.txt in Images\DLTP under the application base directory. Each line is split
        /// on commas: the first field is parsed as the integer key and the third names an image
        /// file in the same folder. For example, "12,x,a.png" adds key 12 with a.png. A missing
        /// index leaves DLTP empty.
        /// </summary>
        private void LoadChineseCharacterImages()
        {
            DLTP = new List<KeyValuePair<int, Image>>();
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Images\\DLTP\\Index.txt"))
            {
                using (TextReader tr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\Images\\DLTP\\Index.txt"))
                {
                    try
                    {
                        // A line with fewer than three fields, a non-integer key or an unreadable
                        // image throws. The exception is logged and ends reading, and the images
                        // added before it stay in DLTP.
                        while (true)
                        {
                            string line = tr.ReadLine();
                            // ReadLine returns null at end of file, which is the only normal exit
                            // from the loop.
                            if (line == null)
                            {
                                break;
                            }
                            string[] splitline = line.Split(',');
                            KeyValuePair<int, Image> KeyValuePair = new KeyValuePair<int, Image>(Int32.Parse(splitline[0]), Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "\\Images\\DLTP\\" + splitline[2]));
                            DLTP.Add(KeyValuePair);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogException(ex);
                    }
                }
            }
        }

        #endregion

        #region Events

        public event AddApplicationEvent addApplicationEvent;
        public event EditApplicationEvent editApplicationEvent;
        public event AddGroupEvent addGroupEvent;
        public event EditGroupEvent editGroupEvent;
        public event AddLevelEvent addLevelEvent;
        public event EditLevelEvent editLevelEvent;
        public event SetDefaultLanguageDelegate SetDefaultLanguage;
        public event ShowHelp showHelp;

        #endregion

        /// <summary>
        /// Does nothing when no help handler is subscribed.
        /// </summary>
        public void ShowHelpForContextId(string contextId)
        {
            if (showHelp != null)
            {
                showHelp(contextId);
            }
        }

        public void ShowMainHelp()
        {
            ShowHelpForContextId("");
        }

        /// <summary>The network keeps no units: none is found by OID.</summary>
        public Units.CBusBaseUnit GetCBusUnit(string strOID)
        {
            return null;
        }

        #region Properties

        [IgnorePropertyForXML]
        public BindingList<CBusApplication> Applications { get; set; }

        [IgnorePropertyForXML]
        public BindingList<CBusLanguage> Languages { get; set; }

        [IgnorePropertyForXML]
        public List<KeyValuePair<int, Image>> DLTP { get; set; }
        public string NetworkAddress { get; set; }

        [IgnorePropertyForXML]
        public List<KeyValuePair<string, Image>> ProjectImages { get; set; }
        public string ProjectName { get; set; }

        #endregion

        #region Functions

        #region User Interface Tools

        /// <summary>
        /// With several subscribers each writes the same variable, so the last handler's value is
        /// returned. The result is null when none is subscribed.
        /// </summary>
        public string AddApplicationRequest(string strApplication = "")
        {
            string outStr = null;
            if (addApplicationEvent != null)
            {
                addApplicationEvent(strApplication, out outStr);
            }
            return outStr;
        }

        /// <summary>
        /// The edit event has no out parameter, so this always returns null whatever the handler
        /// does.
        /// </summary>
        public string EditApplicationRequest(string strApplication = "")
        {
            string outStr = null;
            if (editApplicationEvent != null)
            {
                editApplicationEvent(strApplication);
            }
            return outStr;
        }

        public event AddLanguageDelegate AddLanguage;

        /// <summary>
        /// Returns the handler's out value, or null when no handler is subscribed.
        /// </summary>
        public string ShowAddLanguageDialog()
        {
            string outStr = null;
            if (AddLanguage != null)
            {
                AddLanguage(out outStr);
            }
            return outStr;
        }

        public event DynamicLabelDialogRequest dynamicLabelDialogRequest;


        public void ShowDynamicLabelDialog(string strApplication, string strGroup, string strLevel, string FlavourID, string LanguageID = "")
        {
            if (dynamicLabelDialogRequest != null)
            {
                dynamicLabelDialogRequest(strApplication, strGroup, strLevel, FlavourID, LanguageID);
            }
        }

        public event DynamicLabelDialogHiddenRequest dynamicLabelDialogHiddenRequest;


        public void ShowDynamicLabelHiddenDialog(string strApplication, string strGroup, string strLevel, string FlavourID, string LanguageID = "")
        {
            if (dynamicLabelDialogHiddenRequest != null)
            {
                dynamicLabelDialogHiddenRequest(strApplication, strGroup, strLevel, FlavourID, LanguageID);
            }
        }

        public event DynamicLabelDialogWithoutTextRequest dynamicLabelDialogWithoutTextRequest;


        public void ShowDynamicLabelDialogWithoutText(string strApplication, string strGroup, string FlavourID, string LanguageID = "")
        {
            if (dynamicLabelDialogWithoutTextRequest != null)
            {
                dynamicLabelDialogWithoutTextRequest(strApplication, strGroup, FlavourID, LanguageID);
            }
        }

        public string AddGroupRequest(string strApplication, string strGroup = "")
        {
            string outStr = null;
            if (addGroupEvent != null)
            {
                addGroupEvent(strApplication, strGroup, out outStr);
            }
            return outStr;
        }

        /// <summary>
        /// Like EditApplicationRequest, this always returns null.
        /// </summary>
        public string EditGroupRequest(string strApplication, string strGroup)
        {
            string outStr = null;
            if (editGroupEvent != null)
            {
                editGroupEvent(strApplication, strGroup);
            }
            return outStr;
        }

        public string AddLevelRequest(string strApplication, string strGroup, string strLevel = "")
        {
            string strResult = null;
            if (addLevelEvent != null)
            {
                addLevelEvent(strApplication, strGroup, strLevel, out strResult);
            }
            return strResult;
        }

        public void EditLevelRequest(string strApplication, string strGroup, string strLevel)
        {
            if (editLevelEvent != null)
            {
                editLevelEvent(strApplication, strGroup, strLevel);
            }
        }

        #endregion

        /// <summary>
        /// Address 255 returns null at once, with no lookup or creation. Otherwise the list is
        /// searched by address. A miss with create and bContinue set sends an add request, waits
        /// 500 ms, then repeats up to 10 times: search, sleep 500 ms, RefreshData. The worst case
        /// therefore blocks the caller for about 5.5 s plus ten reloads.
        /// </summary>
        public CBusApplication GetApplicationByAddress(int strAddressInt, bool create = true)
        {
            if (strAddressInt == 255)
            {
                return null;
            }
            CBusApplication cBusApplication = Applications.FirstOrDefault(app => app.AddressAsInt == strAddressInt);
            if (cBusApplication != null)
            {
                return cBusApplication;
            }
            if (create && bContinue)
            {
                bContinue = false;
                AddApplicationRequest(strAddressInt.ToString(CultureInfo.InvariantCulture));
                int cnt = 0;
                Thread.Sleep(500);
                // Polling stops when the application is found, after 10 tries, or at once if
                // Applications is empty, in which case the result stays null.
                while (cBusApplication == null && Applications.Count != 0 && cnt < 10)
                {
                    Log.Debug("Cannot find the application " + strAddressInt);
                    cBusApplication = Applications.FirstOrDefault(app => app.AddressAsInt == strAddressInt);
                    cnt++;
                    Thread.Sleep(500);
                    RefreshData();

                }
                bContinue = true;
            }
            return cBusApplication;
        }


        /// <summary>
        /// Follows the same create-and-poll pattern as GetApplicationByAddress but searches
        /// Languages, and shares the same bContinue guard.
        /// </summary>
        private CBusLanguage GetLanguagesByAddress(int addressAsInt, bool create)
        {
            CBusLanguage language = Languages.FirstOrDefault(lang => lang.AddressAsInt == addressAsInt);
            if (language != null)
            {
                return language;
            }
            if (create && bContinue)
            {
                bContinue = false;
                AddApplicationRequest(addressAsInt.ToString(CultureInfo.InvariantCulture));
                int cnt = 0;
                Thread.Sleep(500);
                while (language == null && Languages.Count != 0 && cnt < 10)
                {
                    language = Languages.FirstOrDefault(app => app.AddressAsInt == addressAsInt);
                    cnt++;
                    Thread.Sleep(500);
                    RefreshData();

                }
                bContinue = true;
            }
            return language;
        }

        /// <summary>
        /// Languages are merged and DefaultLanguage is settled before applications are read. Both
        /// lists have their change events switched off during the bulk changes and are reset once
        /// at the end.
        /// </summary>
        public override XmlDocument ReadXmlData(string strXML)
        {
            NotifyPropertyChanging("Applications");
            List<CBusApplication> lstApplications = new List<CBusApplication>();
            Applications.RaiseListChangedEvents = false;
            var xml = base.ReadXmlData(strXML);

            NotifyPropertyChanging("Languages");
            List<CBusLanguage> lstLanguages = new List<CBusLanguage>();
            Languages.RaiseListChangedEvents = false;
            xml = base.ReadXmlData(strXML);
            var elements = xml.SelectNodes(@"/Network/Languages/Language");
            if (elements != null)
            {
                foreach (XmlNode element in elements)
                {
                    var language = new CBusLanguage();
                    language.ReadXmlData(element.OuterXml);
                    // An element with address 0 holds the default language, not a language entry.
                    // Its TagValue is parsed, so "2" gives DefaultLanguage 2. A value that fails
                    // to parse gives 0, because TryParse writes 0 to its out argument on failure.
                    if (language.AddressAsInt == 0)
                    {
                        int def = 1;
                        Int32.TryParse(language.TagValue, out def);
                        DefaultLanguage = def;
                    }
                    else
                    {
                        lstLanguages.Add(language);
                    }
                }
            }

            bool somethingAddedDeletedonLanguageSide = false;
            bool defaultLanguageAdded = false;
            if (Languages != null)
            {

                //sort languages
                lstLanguages.Sort((x, y) => string.CompareOrdinal(x.Name, y.Name));

                //step 1: remove removed items
                var oldLangs = new List<CBusLanguage>(Languages);
                // The loop runs over a copy because removing items from the list being enumerated
                // would throw. Any language whose address no longer appears in the XML is removed.
                foreach (var oldLang in oldLangs)
                {
                    bool bFound = false;
                    foreach (var lang in lstLanguages)
                    {
                        if (oldLang.AddressAsInt == lang.AddressAsInt)
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (!bFound)
                    {
                        Languages.Remove(oldLang);
                        somethingAddedDeletedonLanguageSide = true;
                    }
                }
                //step 2: add new items
                foreach (var lang in lstLanguages)
                {
                    bool bFound = false;
                    foreach (var oldLang in Languages)
                    {
                        if (lang.AddressAsInt == oldLang.AddressAsInt)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        Languages.Add(lang);
                        somethingAddedDeletedonLanguageSide = true;
                    }
                }

                // With no languages at all, a fallback entry built from "1" and "English" is
                // added, and DefaultLanguage is set to 1 further below.
                if (Languages.Count == 0)
                {
                    Languages.Add(new CBusLanguage("", "1", "English"));
                    defaultLanguageAdded = true;
                }
                var sortLangList = new List<CBusLanguage>();
                foreach (var l in Languages)
                {
                    sortLangList.Add(l);
                }
                // Sorts by address in ascending order; for example, addresses 3, 1, 2 end up as 1,
                // 2, 3.
                sortLangList.Sort((x, y) => (x.AddressAsInt - y.AddressAsInt));
                Languages.Clear();
                foreach (var l in sortLangList)
                {
                    Languages.Add(l);
                }
                // Events are switched back on before ResetBindings, so bound views get a single
                // reset, and only when languages were added or removed.
                Languages.RaiseListChangedEvents = true;
                if (somethingAddedDeletedonLanguageSide)
                {
                    Languages.ResetBindings();
                }
            }
            if (somethingAddedDeletedonLanguageSide)
            {
                NotifyPropertyChanged("Languages");


            }
            if (defaultLanguageAdded)
            {
                // Events are on again at this point, so if this changes the value it also sends
                // the set command.
                DefaultLanguage = 1;
            }


            elements = xml.SelectNodes(@"/Network/Application");
            if (elements != null)
            {
                foreach (XmlNode node in elements)
                {
                    // Only addresses 0 to 254 are read; 255 and unparsable addresses (reported as
                    // negative) are skipped, matching GetApplicationByAddress.
                    int address = ReadAddressFromXML(node.OuterXml);
                    if (address >= 0 && address <= 254)
                    {
                        // Passing false for create means loading XML never triggers a UI creation
                        // request. A matching application is re-read in place, so existing
                        // references to it stay valid.
                        var app = GetApplicationByAddress(address, false);
                        if (app != null)
                        {
                            app.ReadXmlData(node.OuterXml);
                            lstApplications.Add(app);
                        }
                        else
                        {
                            var newApplication = new CBusApplication(this);
                            newApplication.ReadXmlData(node.OuterXml);
                            lstApplications.Add(newApplication);
                        }
                    }
                }

            }

            // The list is rebuilt from lstApplications, so applications missing from the new XML
            // are dropped.
            if (Applications != null)
            {
                List<CBusApplication> sortedApps = new List<CBusApplication>();
                foreach (var app in lstApplications)
                {
                    sortedApps.Add(app);
                }
                // Sorts by address when this global setting is true; otherwise List.Sort uses
                // CBusApplication's default comparison.
                if (GlobalSoftwareParameters.SortModeApplications)
                {
                    sortedApps.Sort((x, y) => x.AddressAsInt - y.AddressAsInt);
                }
                else
                {
                    sortedApps.Sort();
                }
                Applications.Clear();
                // Events are switched on before the re-adds, so each Add raises its own change
                // event, followed by a full reset.
                Applications.RaiseListChangedEvents = true;
                foreach (var app in sortedApps)
                {
                    Applications.Add(app);
                }
                Applications.ResetBindings();
            }
            NotifyPropertyChanged("Applications");
            return xml;
        }




        /// <summary>
        /// Re-downloads project images when IncludeImages is set, then reloads the XML for
        /// FullPath. The images list is replaced without disposing the previous images.
        /// </summary>
        public void RefreshData()
        {
            if (IncludeImages)
            {
                this.ProjectImages = CGateCommunicatorFactory.GetConnection("127.0.0.1", 20123, true).FileDownloadProjectImages(this.ProjectName);
            }
            LoadXMLData(FullPath);
        }



        /// <summary>
        /// Returns true only for the Ok and Sync states. Any CGateException thrown by GetState
        /// propagates to the caller.
        /// </summary>
        public bool IsNetworkOpen
        {
            get
            {
                CBusNetworkState networkState = GetState();
                if (networkState == CBusNetworkState.Ok || networkState == CBusNetworkState.Sync)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// A null project or an address of -1 means this network. For project "P" and address 254,
        /// this asks C-Gate for "State" on "//P/254". A reply FromString cannot map throws a
        /// CGateException that includes the raw reply.
        /// </summary>
        public CBusNetworkState GetState(string projectName = null, int networkAddressAsInt = -1)
        {
            projectName = projectName ?? ProjectName;
            networkAddressAsInt = networkAddressAsInt == -1 ? AddressAsInt : networkAddressAsInt;
            string getResult = CGateCommunicatorFactory.Get($"//{projectName}/{networkAddressAsInt}", "State");
            CBusNetworkState networkState = CBusNetworkState.FromString(getResult);
            if (networkState == null)
            {
                throw new CGateException(
                    $"[GET //{projectName}/{networkAddressAsInt} State] returned an unexpected value for network state \"{getResult}\"");
            }
            return networkState;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The body runs once. It disposes every image in both lists, then each application through
        /// a copy of the list, and finally clears the lists and disposes the base.
        /// </summary>
        public override void Dispose()
        {
            do
            {
                foreach (var image in ProjectImages)
                {
                    image.Value.Dispose();
                }
                foreach (var image in DLTP)
                {
                    image.Value.Dispose();
                }
                // An exception from disposing an application is logged and skips the applications
                // after it. Exceptions from disposing images are not caught.
                try
                {
                    var apps = new List<CBusApplication>(Applications);
                    for (int i = 0; i < Applications.Count; i++)
                    {
                        apps[i].Dispose();
                    }
                }
                catch (Exception exc)
                {
                    Log.LogException(exc);
                }
                ProjectImages.Clear();
                DLTP.Clear();
                Applications.Clear();
                base.Dispose();
            } while (false);
        }
        #endregion
    }
}
