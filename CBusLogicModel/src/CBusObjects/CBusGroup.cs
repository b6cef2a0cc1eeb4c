/*
 * Models a group that sits under an application and owns levels, together with the group's label
 * tags and the bindable DataStore lists built from those tags. It keeps two tag lists: TagsDLT,
 * which has four slots holding the default-language tag for each variant, and TagsDLTAll, which
 * holds tags in every language. ReadXmlData rebuilds both tag lists from the XML, refreshes the
 * DataStore lists, and then rebuilds Levels. While rebuilding Levels it reuses any existing level
 * object whose address matches and sorts the result. LiveLevel reads the group's live level
 * through CGateCommunicatorFactory, and writing it ramps the group to a new level.
 * GetLevelByAddress can ask the network to add a level that is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using CBusLogicModel.Utilities;
using CBusLogicModel.CustomAttributes;
using SharpLogger;
using System.Windows.Forms;

namespace CBusLogicModel.CBusObjects
{
    public class CBusGroup : CBusObjects.BaseObjects.CBusBaseObject
    {
        /// <summary>
        /// Reentry guard for GetLevelByAddress. It is false while a level request is running, so a
        /// nested call made during that request returns null and does not send a second request.
        /// </summary>
        public bool bContinue = true;

        public CBusGroup(CBusApplication application)
        {
            this.Application = application;
            this.InitialiseGroup();
        }

        public CBusGroup(CBusApplication application, string TagName, int Address)
        {
            this.Application = application;
            this.AddressAsInt = Address;
            this.TagName = TagName;
            this.InitialiseGroup();
        }

        /// <summary>
        /// Resets TagsDLT to exactly four placeholder tags, created with the indexes 0 to 3.
        /// ReadXmlData later overwrites these slots using each tag's Variant as the index. Each
        /// call also replaces Levels with a new empty list.
        /// </summary>
        private void InitialiseGroup()
        {
            if (this.TagsDLT == null)
            {
                this.TagsDLT = new BindingList<TagDLT>();
            }
            this.TagsDLT.Clear();

            for (int i = 0; i < 4; i++)
            {
                this.TagsDLT.Add(new TagDLT(i, this));
            }
            
            this.Levels = new BindingList<CBusLevel>();
        }

        /// <summary>
        /// TagsDLTAll, DynamicAll and DynamicAllLanguages are null-checked because only ReadXmlData
        /// and the Populate methods create them. TagsDLT and Levels are created by the
        /// constructors.
        /// </summary>
        public override void Dispose()
        {
            foreach (TagDLT objTagDLT in TagsDLT)
            {
                objTagDLT.Dispose();
            }
            TagsDLT.Clear();
            if(TagsDLTAll != null) 
            {
                foreach (TagDLT objTagDLT in TagsDLTAll)
                {
                    objTagDLT.Dispose();
                }
                TagsDLTAll.Clear();
            }
            foreach (CBusLevel objLevel in Levels)
            {
                objLevel.Dispose();
            }
            Levels.Clear();
            if(DynamicAll != null) 
            {
                foreach (DataStore objDataStore in DynamicAll)
                {
                    objDataStore.Dispose();
                }
                DynamicAll.Clear();
            }
            if (DynamicAllLanguages != null)
            {
                foreach (DataStore objDataStore in DynamicAllLanguages)
                {
                    objDataStore.Dispose();
                }
                DynamicAllLanguages.Clear();
            }
            foreach (DataStore objDataStore in DynamicLabelsGraphics)
            {
                objDataStore.Dispose();
            }
            DynamicLabelsGraphics.Clear();
            foreach (DataStore objDataStore in DynamicLabelsText)
            {
                objDataStore.Dispose();
            }
            DynamicLabelsText.Clear();
            base.Dispose();
        }

        #region Properties
        public CBusApplication Application
        {
            get;
            set;
        }

        [IgnorePropertyForXML]
        public BindingList<TagDLT> TagsDLT
        {
            get;
            set;
        }

        [IgnorePropertyForXML]
        public BindingList<TagDLT> TagsDLTAll
        {
            get;
            set;
        }

        public BindingList<CBusLevel> Levels
        {
            get;
            set;
        }

        [IgnorePropertyForXML]
        public BindingList<CBusLevel> LevelsUsable
        {
            // Each read returns a new BindingList built from Levels. When Levels is null it
            // returns an empty list instead.
            get
            {
                if(Levels == null)
                {
                    return new BindingList<CBusLevel>();
                }
                BindingList<CBusLevel> list = new BindingList<CBusLevel>(this.Levels);
                return list;
            }
        }

        public int LiveLevel
        {
            get
            {
                // The path is built from the project name and the network, application and group
                // addresses. For example, project "P", network 254, application 56 and group 10
                // give "//P/254/56/10".
                string result = CGateCommunicatorFactory.Get(String.Format("//{0}/{1}/{2}/{3}", this.Application.Network.ProjectName, this.Application.Network.AddressAsInt, this.Application.AddressAsInt, this.AddressAsInt), "Level");
                int llevel = 0;
                // A reply that is not an integer is logged, and the getter then returns 0.
                if(!int.TryParse(result, out llevel))
                {
                    Log.Error("Could not get level ://" + this.Application.Network.ProjectName + "/" + this.Application.Network.AddressAsInt + "/" + this.Application.AddressAsInt + "/" + this.AddressAsInt, new object[0]);
                }
                return llevel;
            }
            set
            {
                SharpCGateCommunicator.AsyncRspCallBack rspCallBack = null;
                // Sends an asynchronous ramp on the same path, with the new value as text. The
                // callback passed is null.
                CGateCommunicatorFactory.RampAsync(String.Format("//{0}/{1}/{2}/{3}", this.Application.Network.ProjectName, this.Application.Network.AddressAsInt,this.Application.AddressAsInt, this.AddressAsInt), value.ToString(), "0", true, rspCallBack);
            }
        }

        private void dummyCallback(SharpCGateCommunicator.CGateRspResult result)
        { 
        }

        public BindingList<DataStore>DynamicAll
        {
            get;
            set;
        }

        public BindingList<DataStore>DynamicAllLanguages
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilds DynamicAllLanguages with one DataStore per TagsDLTAll entry, and loads project
        /// images first when the network has any. List-change events are off during the rebuild,
        /// and a single property notification is raised at the end. TagsDLTAll must already exist.
        /// </summary>
        public void PopulateDynamicAllLanguages()
        {
            if (this.DynamicAllLanguages == null)
            {
                this.DynamicAllLanguages = new BindingList<DataStore>();
            }
            DynamicAllLanguages.RaiseListChangedEvents = false;
            DynamicAllLanguages.Clear();
            DataStore objDataStore;
            foreach (TagDLT objDLT in this.TagsDLTAll)
            {
                if(Application.Network.ProjectImages != null)
                {
                    objDLT.PopulateImage(Application.Network.ProjectImages);
                }
                objDataStore = new DataStore(objDLT);
                this.DynamicAllLanguages.Add(objDataStore);
            }
            DynamicAllLanguages.RaiseListChangedEvents = true;
            NotifyPropertyChanged("DynamicAllLanguages");
        }

        /// <summary>
        /// Does the same rebuild for the four default-language slots. It then rebuilds the
        /// all-language list so both lists stay in step.
        /// </summary>
        public void PopulateDynamicAll()
        {
            if(this.DynamicAll == null)
            {
                this.DynamicAll = new BindingList<DataStore>();
            }
            DynamicAll.RaiseListChangedEvents = false;
            DynamicAll.Clear();
            DataStore objDataStore;
            foreach(TagDLT objDLT in this.TagsDLT)
            {
                if (Application.Network.ProjectImages != null)
                {
                    objDLT.PopulateImage(Application.Network.ProjectImages);
                }
                objDataStore = new DataStore(objDLT);
                this.DynamicAll.Add(objDataStore);
            }
            DynamicAll.RaiseListChangedEvents = true;
            NotifyPropertyChanged("DynamicAll");
            PopulateDynamicAllLanguages();
        }

        public BindingList<DataStore> DynamicLabelsText
        {
            // Built again on every read, with new DataStore objects for tags whose type is "TEXT"
            // only.
            get
            {
                BindingList<DataStore> allDLT = new BindingList<DataStore>();
                DataStore objDataStore;
                foreach (TagDLT objDLT in TagsDLT)
                {
                    if(objDLT.TagType == "TEXT")
                    {
                        objDataStore = new DataStore(objDLT);
                        allDLT.Add(objDataStore);
                    }
                }
                return allDLT;
            }
        }

        public BindingList<DataStore> DynamicLabelsGraphics
        {
            // Built again on every read for "DYNAMIC" and "FONT" tags. Unlike the Populate
            // methods, it passes ProjectImages to PopulateImage without a null check.
            get
            {
                BindingList<DataStore> allDLT = new BindingList<DataStore>();
                DataStore objDataStore;
                foreach (TagDLT objDLT in TagsDLT)
                {
                    if (objDLT.TagType == "DYNAMIC" || objDLT.TagType == "FONT")
                    {
                        objDLT.PopulateImage(Application.Network.ProjectImages);
                        objDataStore = new DataStore(objDLT);
                        allDLT.Add(objDataStore);
                    }
                }
                return allDLT;
            }
        }
        #endregion

        /// <summary>
        /// Looks up the level by address. If none is found and create is true, the guard is set and
        /// the address is 0 or more, it asks the network to add the level and then looks it up
        /// again through the network's own application and group lookups. The result can still be
        /// null if the request added nothing. For example, a missing address 5 sends "5" and then
        /// searches again for 5.
        /// </summary>
        public CBusLevel GetLevelByAddress(int address, bool create = true)
        {
            CBusLevel level = this.Levels.FirstOrDefault(lvl => lvl.AddressAsInt == address);
            if (level == null)
            {
                if (create && bContinue && address > -1)
                {
                    this.bContinue = false;
                    // The address is formatted with the invariant culture, so the text sent does
                    // not depend on the machine's locale.
                    this.Application.Network.AddLevelRequest(this.Application.Address, this.Address, address.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    level = this.Application.Network.GetApplicationByAddress(this.Application.AddressAsInt, true).GetGroupByAddress(this.AddressAsInt, true, false).Levels.FirstOrDefault(lvl => lvl.AddressAsInt == address);
                    this.bContinue = true;
                }
            }
            return level;
        }

        public override XmlDocument ReadXmlData(string strXML)
        {
            // Raises the changing notification before any list is touched, and raises the changed
            // notifications only after Levels has been rebuilt.
            this.NotifyPropertyChanging("Levels");
            List<CBusLevel> newLevelsCollection = new List<CBusLevel>();

            XmlDocument doc = base.ReadXmlData(strXML);

            try
            {
                if (this.TagsDLTAll == null)
                {
                    this.TagsDLTAll = new BindingList<TagDLT>();
                }
                this.TagsDLTAll.Clear();
                this.TagsDLT.RaiseListChangedEvents = true;
                // InitialiseGroup also replaces Levels with an empty list, so the existing list and
                // its levels are kept aside and restored for the later lookup by address.
                List<CBusLevel> existingLevels = new List<CBusLevel>(this.Levels);
                BindingList<CBusLevel> existingLevelsList = this.Levels;
                InitialiseGroup();
                this.Levels = existingLevelsList;
                XmlNodeList xmlNodeListDLT = doc.GetElementsByTagName("TagDLT");
                TagDLT newTagDLT;

                foreach (XmlNode xmlNode in xmlNodeListDLT)
                {
                    newTagDLT = new TagDLT();
                    newTagDLT.ReadXmlData(xmlNode.OuterXml);
                    newTagDLT.ParentGroup = this;
                    this.TagsDLTAll.Add(newTagDLT);
                    // Only tags in the default language fill the slots, indexed by Variant. A
                    // Variant outside 0 to 3 throws, and the catch below handles it. When two
                    // default-language tags share a Variant, the later one wins.
                    if (newTagDLT.LanguageID == Application.Network.DefaultLanguage.ToString())
                    {
                        this.TagsDLT[newTagDLT.Variant] = newTagDLT;
                    }
                }
                this.TagsDLT.ResetBindings();
                this.TagsDLTAll.ResetBindings();
                PopulateDynamicAll();


                // The old level objects survive in existingLevels, so Levels can be emptied here
                // without losing them for matching.
                this.Levels.RaiseListChangedEvents = false;
                this.Levels.Clear();
                xmlNodeListDLT = doc.GetElementsByTagName("Level");

                foreach (XmlNode xmlNode in xmlNodeListDLT)
                {
                    int address = ReadAddressFromXML(xmlNode.OuterXml);

                    // A matching level is updated in place, which keeps its identity for anything
                    // already bound to it. Old levels whose address is not in the XML are not
                    // added back.
                    CBusLevel level = existingLevels.FirstOrDefault(lvl => lvl.AddressAsInt == address);
                   
                    if (level != null)
                    {
                        level.ReadXmlData(xmlNode.OuterXml);
                        newLevelsCollection.Add(level);
                    }
                    else
                    {
                        CBusLevel newLevel = new CBusLevel(this);
                        newLevel.ReadXmlData(xmlNode.OuterXml);
                        newLevelsCollection.Add(newLevel);
                    }
                }

                
                if (this.Levels != null)
                {
                    List<CBusLevel> sortedList = new List<CBusLevel>();
                    foreach(CBusLevel level in newLevelsCollection)
                    {
                        sortedList.Add(level);
                    }
                    // SortModeLevels sorts by address, so addresses 12, 3 and 7 become 3, 7 and
                    // 12. Otherwise the default comparer for CBusLevel decides the order.
                    if (GlobalSoftwareParameters.SortModeLevels)
                    {
                        sortedList.Sort((x, y) => x.AddressAsInt - y.AddressAsInt);
                    }
                    else
                    {
                        sortedList.Sort();
                    }
                    this.Levels.Clear();
                    // Events are turned on before adding, so each Add raises a change.
                    // ResetBindings then tells bound controls to refresh everything.
                    this.Levels.RaiseListChangedEvents = true;
                    foreach (CBusLevel level in sortedList)
                    {
                        this.Levels.Add(level);
                    }

                    this.Levels.RaiseListChangedEvents = true;
                    this.Levels.ResetBindings();
                    this.NotifyPropertyChanged("Levels");
                    this.NotifyPropertyChanged("LevelsUsable");
                }
            }
            catch(Exception e)
            {
                // Any exception is logged and shown in a message box, and the document is still
                // returned. The tags and levels may then be only partly rebuilt.
                Log.LogException(e);
                MessageBox.Show(e.Message);
            }
            return doc;
        }
    }
}
