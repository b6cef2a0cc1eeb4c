/*
 * Declares, as part of the FrmBaseUnit user control, the static state shared by every instance,
 * the delegate types for dialog requests and other notifications, two help-topic lookup tables,
 * and two lock objects. Nothing here runs logic beyond the static initializers that fill the
 * tables when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace eDLT
{
    

    public partial class FrmBaseUnit : UserControl
    {
        #region Fields

        /// <summary>
        /// Static, so one value is shared by every instance of the control; it starts at -1.
        /// </summary>
        public static int currentWidgetType = -1;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// A handler for this or any other delegate with out parameters must assign them before
        /// returning; if several handlers are combined, the caller sees the values from the last
        /// one invoked.
        /// </summary>
        public delegate void AddApplicationDialogRequest(string strApplication, out string outStr);

        public delegate void AddGroupDialogRequest(string strApplication, string strGroup, out string outStr);

        public delegate void AddLanguageDelegate(out string newLanguage);

        public delegate void AddLevelDialogRequest(
            string strApplication, string strGroup, string strLevel, out string outStr);

        public delegate void BringToFrontDelegate(string oid);

        public delegate void CloseDialog(string unitId);

        public delegate void DynamicLabelDialogRequest(
            string strApplication, string strGroup, string FlavourID, string LanguageID);

        public delegate void DynamicLabelDialogWithoutTextRequest(
            string strApplication, string strGroup, string FlavourID, string LanguageID);

        public delegate void EditApplicationDialogRequest(string strApplication);

        public delegate void EditGroupDialogRequest(string strApplication, string strGroup);

        public delegate void EditLevelDialogRequest(string strApplication, string strGroup, string strLevel);

        /// <summary>
        /// The default comes from this delegate type, so invoking it with no argument passes true
        /// whatever default the target method declares.
        /// </summary>
        public delegate void EnableBottomButtonBarDelegate(bool enabled = true);

        public delegate void ExceptionNotificationDelegate(string stacktrace);

        public delegate void FormClosedEventHandler(object sender, FormClosedEventArgs e);

        public delegate void SaveUnitDialogRequest(bool message);

        public delegate void ScanBarCodeDialogRequest(out string serial, out string catagalogNum);

        public delegate void UnitLoadedReady(IntPtr message);

        #endregion

        #region Public Properties

        /// <summary>
        /// Maps page names to help topic numbers kept as strings; the indexer throws
        /// KeyNotFoundException for a missing key, and being public, static and mutable, any change
        /// is seen by every instance.
        /// </summary>
        public static Dictionary<string, string> eDLTHelpIDs = new Dictionary<string, string> { 
            { "MainPage","18869"},
            { "GlobalKeySettings", "19823" },
            { "KeySettings", "18868" },
            { "GlobalStandbySettings", "19822" },
            { "StandbySettings", "19521" },
            { "GlobalDisplaySettings", "19824" },
            { "DisplaySettings", "18870" },
            { "GlobalGeneralSettings", "19825" },
            { "GeneralSettings", "19522" } };

        /// <summary>
        /// Help topic numbers for the syvenex variant. It must keep the same keys as eDLTHelpIDs, or
        /// a lookup that works for one variant throws KeyNotFoundException for the other.
        /// </summary>
        public static Dictionary<string, string> syvenexHelpIDs = new Dictionary<string, string> { 
            { "MainPage","19958"},
            { "GlobalKeySettings", "19823" },
            { "KeySettings", "19979" },
            { "GlobalStandbySettings", "19822" },
            { "StandbySettings", "20033" },
            { "GlobalDisplaySettings", "19824" },
            { "DisplaySettings", "19981" },
            { "GlobalGeneralSettings", "19825" },
            { "GeneralSettings", "20034" } 
        };

        #endregion

        #region

        private delegate void ShowProgressFormCallback(IWin32Window parent = null);
        #endregion

        #region Private Properties

        /// <summary>
        /// Static, so a lock on either object serializes callers across all instances, not per
        /// control.
        /// </summary>
        private static readonly object Object2 = new object();

        private static readonly object syncLock = new object();
        #endregion

        #region Delegates

        private delegate void UpdateBtnDelegate(bool b);

        private delegate void UpdateFormAfterSaveLoadDelegate();

        #endregion
    }
}
