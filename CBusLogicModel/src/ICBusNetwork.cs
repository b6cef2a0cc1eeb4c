using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

using CBusLogicModel.CBusObjects;
using CBusLogicModel.Interface;
using CBusLogicModel.Units;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel;

namespace CBusLogicModel
{
    /// <summary>
    /// Describes the acceptable methods/properties/events for a CBusNetwork object
    /// </summary>
    public interface ICBusNetwork
    {
        #region Properties
        /// <summary>
        /// The language to use by default for dynamic labels (see SetDefaultLanguage).
        /// </summary>
        string DefaultLanguageName { get; }

        /// <summary>
        /// Numeric identifier of the default language, the integer counterpart of
        /// DefaultLanguageName; both are expected to refer to the same language.
        /// </summary>
        int DefaultLanguage { get; set; }

        /// <summary>
        /// The c-bus applications associated with this network
        /// </summary>
        [CustomAttributes.IgnorePropertyForXML]
        BindingList<CBusApplication> Applications { get; set; }

        /// <summary>
        /// All the c-bus languages available
        /// </summary>
        [CustomAttributes.IgnorePropertyForXML]
        BindingList<CBusLanguage> Languages { get; set; }

        /// <summary>
        /// The dynamic label text package images
        /// </summary>
        [CustomAttributes.IgnorePropertyForXML]
        List<KeyValuePair<int, Image>> DLTP { get; set; }

        /// <summary>
        /// The network address used for loading
        /// </summary>
        string NetworkAddress { get; set; }
        /// <summary>
        /// The IDs of all the images
        /// </summary>
        [CustomAttributes.IgnorePropertyForXML]
        List<KeyValuePair<string, Image>> ProjectImages { get; set; }

        /// <summary>
        /// The name of the project that was loaded from the XML or server.
        /// </summary>
        string ProjectName { get; set; }

        /// <summary>
        /// True if data has been loaded, false if not
        /// </summary>
        bool IsNetworkOpen { get; }
        #endregion

        #region Application level
        /// <summary>
        /// The address of the network as a string
        /// </summary>
        [CustomAttributes.NWLoad]
        [CustomAttributes.DBLoad]
        string Address { get; set; }

        /// <summary>
        /// The address of the network as an integer
        /// </summary>
        [CustomAttributes.IgnorePropertyForXML]
        int AddressAsInt { get; set; }
        #endregion
        #region Group level

        /// <summary>
        /// List of the Event level IDs associated with this Group.  Note that this is not the same as Level IDs.
        /// </summary>
        [CustomAttributes.NWLoad]
        string EventLevel { get; set; }
        #endregion
        #region Level nav/widgets

        /// <summary>
        /// A path to load this widget from
        /// </summary>
        string FullPath { get; set; }

        /// <summary>
        /// The OID of a widget in the Parameter Data database.
        /// </summary>
        [CustomAttributes.DBLoad]
        string OID { get; set; }

        /// <summary>
        /// Current state of this unit.
        /// </summary>
        [CustomAttributes.NWLoad]
        string State { get; set; }

        /// <summary>
        /// The Static Tag from the SO in the network, or the name in the XML project file.
        /// </summary>
        [CustomAttributes.DBSave, CustomAttributes.DBLoad]
        string TagName
        {
            // The tag is also saved back to the database, unlike most members here, which are only
            // loaded.
            get;
            set;
        }

        /// <summary>
        /// Just return the tag
        /// </summary>
        string Name
        {
            // Name mirrors TagName, so implementations should keep the two consistent rather than
            // storing a separate value.
            get;
            set;
        }
        #endregion

        #region General
        /// <summary>
        /// What to display on the screen for this scene
        /// </summary>
        string FormattedDisplay { get; set; }
        #endregion

        /// <summary>
        /// Raw value as text; ValueAsInt and ValueAsBool are views over this same value, so setting
        /// one should be reflected in the others.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Image shown for this item on screen, separate from the dynamic label text package images
        /// held in DLTP.
        /// </summary>
        Image Image { get; set; }

        #region Additional properties
        /// <summary>
        /// The Value displayed as an integer
        /// </summary>
        int ValueAsInt { get; set; }

        /// <summary>
        /// The Value displayed as a boolean
        /// </summary>
        bool ValueAsBool { get; set; }

        /// <summary>
        /// Read-only text name for the current Value, for display.
        /// </summary>
        string GetValueName { get; }

        /// <summary>
        /// Read-only display text built from the value padded to three characters plus its name.
        /// </summary>
        string DisplayValuePad3Name { get; }

        /// <summary>
        /// Read-only display text for the variant of this item.
        /// </summary>
        string DisplayVariantName { get; }
        #endregion

        #region CBus Command methods
        /// <summary>
        /// Sends the default language to the network as a command, as opposed to the
        /// SetDefaultLanguage event, which only notifies listeners.
        /// </summary>
        void SendSetDefaultLanguageCommand();
        #endregion

        #region Events
        /// <summary>
        /// Add and edit requests are raised as events so the dialog or database layer that
        /// subscribes can handle them.
        /// </summary>
        event CBusNetwork.AddApplicationEvent addApplicationEvent;
        event CBusNetwork.EditApplicationEvent editApplicationEvent;

        /// <summary>
        /// Group add and edit requests follow the same event pattern as applications.
        /// </summary>
        event CBusNetwork.AddGroupEvent addGroupEvent;
        event CBusNetwork.EditGroupEvent editGroupEvent;

        /// <summary>
        /// Level add and edit requests follow the same event pattern as applications and groups.
        /// </summary>
        event CBusNetwork.AddLevelEvent addLevelEvent;
        event CBusNetwork.EditLevelEvent editLevelEvent;

        /// <summary>
        /// Raised when the default language changes so that dynamic labels can be redrawn in that
        /// language.
        /// </summary>
        event CBusNetwork.SetDefaultLanguageDelegate SetDefaultLanguage;
        /// <summary>
        /// Raised so that a subscriber can open help; ShowMainHelp and ShowHelpForContextId go
        /// through it.
        /// </summary>
        event CBusNetwork.ShowHelp showHelp;
        #endregion
        #region Interface methods

        /// <summary>
        /// Opens the main help file.
        /// </summary>
        void ShowMainHelp();

        /// <summary>
        /// Opens the main help file to the specified location
        /// </summary>
        /// <param name="contextId">Specifies the help topic to load.</param>
        void ShowHelpForContextId(string contextId);
        /// <summary>
        /// An empty strApplication means no application is preselected; the returned string is a status
        /// message.
        /// </summary>
        string AddApplicationRequest(string strApplication = "");
        /// <summary>
        /// The returned string is a status message to display.
        /// </summary>
        string EditApplicationRequest(string strApplication = "");
        #endregion

        #region addLanguage

        /// <summary>
        /// fire event to let CBusDatabase handle it
        /// </summary>
        event CBusNetwork.AddLanguageDelegate AddLanguage;

        /// <summary>
        /// Call AddLanguageDialog.ShowDialog and fire AddLanguage event.
        /// </summary>
        /// <returns>A status string to display</returns>
        string ShowAddLanguageDialog();
        #endregion

        #region addEditLabel

        /// <summary>
        /// show dynamic label dialog
        /// </summary>
        event CBusNetwork.DynamicLabelDialogRequest dynamicLabelDialogRequest;

        /// <summary>
        /// Public method to show dynamic label dialog
        /// </summary>
        /// <param name="strApplication">Application address</param>
        /// <param name="strGroup">Group address</param>
        /// <param name="strLevel">Level address</param>
        /// <param name="FlavourID">The Flavour ID that uses these labels</param>
        /// <param name="LanguageID">Optional, for just one label</param>
        void ShowDynamicLabelDialog(
            string strApplication,
            string strGroup,
            string strLevel,
            string FlavourID,
            string LanguageID = "");
        #endregion

        #region addEditLabelWithoutText

        /// <summary>
        /// show dynamic label dialog without text
        /// </summary>
        event CBusNetwork.DynamicLabelDialogWithoutTextRequest dynamicLabelDialogWithoutTextRequest;

        /// <summary>
        /// Public method to show dynamic label dialog without text.
        /// </summary>
        /// <param name="strApplication">Application address</param>
        /// <param name="strGroup">Group address</param>
        /// <param name="FlavourID">The Flavour ID that uses these labels</param>
        /// <param name="LanguageID">Optional, for just one label</param>
        void ShowDynamicLabelDialogWithoutText(
            string strApplication,
            string strGroup,
            string FlavourID,
            string LanguageID = "");
        #endregion

        /// <summary>
        /// strApplication selects the application; an empty strGroup means no group is preselected.
        /// </summary>
        string AddGroupRequest(string strApplication, string strGroup = "");
        /// <summary>
        /// Both the application and the group must be given to identify the group to edit.
        /// </summary>
        string EditGroupRequest(string strApplication, string strGroup);
        /// <summary>
        /// Application and group are required; an empty strLevel means no level is preselected.
        /// </summary>
        string AddLevelRequest(string strApplication, string strGroup, string strLevel = "");
        /// <summary>
        /// All three parts are required to identify the level; unlike the add request, this returns
        /// no status string.
        /// </summary>
        void EditLevelRequest(string strApplication, string strGroup, string strLevel);

        /// <summary>
        /// Find a CBus application with the supplied address number
        /// </summary>
        /// <param name="strAddressInt">The value of the application</param>
        /// <param name="create">Create the application if it doesn't exist</param>
        /// <returns></returns>
        CBusApplication GetApplicationByAddress(int strAddressInt, bool create = true);

        /// <summary>
        /// Return a unit by its OID
        /// </summary>
        /// <param name="strOID"></param>
        /// <returns></returns>
        CBusBaseUnit GetCBusUnit(string strOID);

        /// <summary>
        /// Turn a String into an XML document
        /// </summary>
        /// <param name="strXML">XML document as a string</param>
        XmlDocument ReadXmlData(string strXML);

        /// <summary>
        /// Read all the data from the database again
        /// </summary>
        void RefreshData();

        /// <summary>
        /// The defaults null and -1 mean that no project name or network address is given.
        /// </summary>
        CBusNetworkState GetState(string projectName = null, int networkAddressAsInt = -1);

        event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Returns false when the file could not be loaded; on success IsNetworkOpen is expected to
        /// become true.
        /// </summary>
        bool LoadXMLData(string fullPath);

        /// <summary>
        /// Must be called before a property value changes so that PropertyChanging subscribers
        /// still see the old value.
        /// </summary>
        void NotifyPropertyChanging(string info);

        string ToString();

        void Dispose();

        /// <summary>
        /// Orders networks against another object, in the way IComparable does, for sorting.
        /// </summary>
        int CompareTo(object obj);

        /// <summary>
        /// Comparison against another object, declared alongside CompareTo.
        /// </summary>
        int Compare(object obj);

        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Must be called after a property value changes so that bound lists and controls refresh.
        /// </summary>
        void NotifyPropertyChanged(string info);
    }
}
