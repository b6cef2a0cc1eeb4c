/*
 * Models a level that belongs to a group, and uses the same tag scheme as the group. It keeps four
 * default-language slots in TagsDLT, every language in TagsDLTAll, and DataStore lists built from
 * both. ReadXmlData reloads the base data, resets the slots and fills them from the TagDLT
 * elements, then rebuilds the DataStore lists through the group's network. Compare orders a level
 * against a DataStore by value or by name, depending on SortModeLevels.
 */
using System;
using System.ComponentModel;
using System.Xml;
using CBusLogicModel.Utilities;
using CBusLogicModel.CustomAttributes;

namespace CBusLogicModel.CBusObjects
{
    public class CBusLevel : CBusObjects.BaseObjects.CBusBaseObject
    {
        public CBusGroup Group
        {
            get;
            set;
        }

        public CBusLevel(CBusGroup group)
        {
            Group = group;
            InitialiseLevel();
        }

        /// <summary>
        /// Keeps the existing list instances when they exist, which preserves any bindings on them.
        /// It refills TagsDLT with four placeholders and empties TagsDLTAll.
        /// </summary>
        private void InitialiseLevel()
        {
            TagsDLT = TagsDLT ?? new BindingList<TagDLT>();
            TagsDLT.Clear();
            for (int i = 0; i < 4; i++)
            {
                TagsDLT.Add(new TagDLT(i, this));
            }

            TagsDLTAll = TagsDLTAll ?? new BindingList<TagDLT>();
            TagsDLTAll.Clear();
        }

        /// <summary>
        /// Chains to the single-argument constructor, so the tag slots exist before the address and
        /// name are set.
        /// </summary>
        public CBusLevel(CBusGroup group, string TagName, int Address)
            : this(group)
        {
            this.AddressAsInt = Address;
            this.TagName = TagName;
        }

        public override XmlDocument ReadXmlData(string strXML)
        {
            XmlDocument doc = base.ReadXmlData(strXML);
            // Runs after the base data is read, so each reload starts from fresh slots and an
            // empty all-language list.
            InitialiseLevel();
            TagsDLT.RaiseListChangedEvents = true;
            XmlNodeList xmlNodeList = doc.GetElementsByTagName("TagDLT");
            TagDLT newTagDLT;

            foreach (XmlNode xmlNode in xmlNodeList)
            {
                newTagDLT = new TagDLT();
                newTagDLT.ReadXmlData(xmlNode.OuterXml);
                newTagDLT.ParentLevel = this;
                TagsDLTAll.Add(newTagDLT);
                // Without a full group, application and network chain, tags go into TagsDLTAll
                // only and the slots stay as placeholders.
                if(this.Group != null && this.Group.Application != null && this.Group.Application.Network != null)
                {
                    if (newTagDLT.LanguageID == Group.Application.Network.DefaultLanguage.ToString())
                    {
                        this.TagsDLT[newTagDLT.Variant] = newTagDLT;
                    }
                }
            }
            this.TagsDLT.ResetBindings();
            this.TagsDLTAll.ResetBindings();
            // Both DataStore lists are rebuilt through Group.Application.Network, so this step
            // needs that chain to be set.
            PopulateDynamicAll();
            return doc;
        }

        #region Properties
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

        public BindingList<DataStore> DynamicAll
        {
            get;
            set;
        }

        public BindingList<DataStore> DynamicAllLanguages
        {
            get;
            set;
        }

        /// <summary>
        /// Builds one DataStore per tag in every language, with list-change events off until the
        /// single notification at the end.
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
                if (Group.Application.Network.ProjectImages != null)
                {
                    objDLT.PopulateImage(Group.Application.Network.ProjectImages);
                }
                objDataStore = new DataStore(objDLT);
                this.DynamicAllLanguages.Add(objDataStore);
            }
            DynamicAllLanguages.RaiseListChangedEvents = true;
            NotifyPropertyChanged("DynamicAllLanguages");
        }

        /// <summary>
        /// Covers the four default-language slots and then refreshes the all-language list as well.
        /// </summary>
        public void PopulateDynamicAll()
        {
            if (this.DynamicAll == null)
            {
                this.DynamicAll = new BindingList<DataStore>();
            }
            DynamicAll.RaiseListChangedEvents = false;
            DynamicAll.Clear();
            DataStore objDataStore;
            foreach (TagDLT objDLT in this.TagsDLT)
            {
                if (Group.Application.Network.ProjectImages != null)
                {
                    objDLT.PopulateImage(Group.Application.Network.ProjectImages);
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
            get
            {
                BindingList<DataStore> allDLT = new BindingList<DataStore>();
                DataStore objDataStore;
                foreach (TagDLT objDLT in TagsDLT)
                {
                    if (objDLT.TagType == "TEXT")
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
            get
            {
                BindingList<DataStore> allDLT = new BindingList<DataStore>();
                DataStore objDataStore;
                foreach (TagDLT objDLT in TagsDLT)
                {
                    if (objDLT.TagType == "DYNAMIC" || objDLT.TagType == "FONT")
                    {
                        // Passes ProjectImages to PopulateImage without a null check, unlike the
                        // Populate methods.
                        objDLT.PopulateImage(Group.Application.Network.ProjectImages);
                        objDataStore = new DataStore(objDLT);
                        allDLT.Add(objDataStore);
                    }
                }
                return allDLT;
            }
        }

        #endregion

        /// <summary>
        /// The argument is cast to DataStore. With SortModeLevels set, the comparison uses
        /// ValueAsInt, so 3 against 7 gives a negative result. Otherwise String.Compare orders by
        /// Name, with a null name sorting first.
        /// </summary>
        public override int Compare(object obj)
        {
            DataStore objDataStore = (DataStore)obj;
            if(GlobalSoftwareParameters.SortModeLevels)
            { 
                return this.ValueAsInt.CompareTo(objDataStore.ValueAsInt);
            }
            return String.Compare(this.Name, objDataStore.Name);
        }
    }
}
