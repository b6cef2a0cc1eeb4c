/*
 * Keeps the groups that belong to one application on a network, with a reserved "<Unused>"
 * placeholder at address 255 always placed first in Groups. GetGroupByAddress finds a group by its
 * number. When the group is missing and creation is allowed, it can ask the user once, and it
 * keeps the answer in static fields shared by every instance. It then asks the Network to add the
 * group and polls Groups until the group shows up. ReadXmlData lets the base class fill the
 * object's own properties, then rebuilds Groups from the XML's Group elements, reusing existing
 * group objects whose address matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.CustomAttributes;
using SharpLogger;
using CustomControls;
using System.Globalization;

namespace CBusLogicModel
{
    public class CBusApplication : CBusBaseObject
    {
        /// <summary>
        /// Static, so once any instance has shown the dialog, no instance shows it again.
        /// </summary>
        public static bool AutoAddGroupsMessageShown = false;
        /// <summary>
        /// Static answer to the dialog, shared by every instance; it starts true, so groups are
        /// added without asking when no dialog has been shown.
        /// </summary>
        public static bool bAdd = true;
        /// <summary>
        /// Cleared while an add request is pending, so a lookup on this instance during that time
        /// only searches and sends no second request.
        /// </summary>
        public bool bContinue = true;

        public CBusApplication(CBusNetwork network)
        {
            Network = network;

            Groups = new BindingList<CBusObjects.CBusGroup>();
            // The placeholder at 255 is kept at the head of Groups; GroupsUsable leaves it out.
            Groups.Add(new CBusObjects.CBusGroup(this, "<Unused>", 255));
        }

        public override void Dispose()
        {
            foreach (var group in Groups)
            {
                group.Dispose();
            }
            Groups.Clear();

            base.Dispose();
        }

        [IgnorePropertyForXML]
        public BindingList<CBusObjects.CBusGroup> Groups { get; set; }

        [IgnorePropertyForXML]
        public BindingList<CBusObjects.CBusGroup> GroupsUsable
        {
            get
            {
                if (Groups != null)
                {
                    var temp = new BindingList<CBusObjects.CBusGroup>();

                    foreach (var group in Groups)
                    {
                        if (group.AddressAsInt != 255)
                        {
                            temp.Add(group);
                        }
                    }

                    return temp;
                }
                return new BindingList<CBusObjects.CBusGroup>();
            }
        }


        public CBusNetwork Network { get; set; }

        /// <summary>
        /// Returns null when the group is absent and nothing is created, or when it still has not
        /// appeared after polling. If bShowDialog is false and no dialog has been shown yet, bAdd
        /// keeps its current value (true at start), so the group is requested silently.
        /// </summary>
        public CBusObjects.CBusGroup GetGroupByAddress(int address, bool create = true, bool bShowDialog = false)
        {
            var theGroup = Groups.FirstOrDefault(grp => grp.AddressAsInt == address);
            if (theGroup == null)
            {
                if (create && bContinue)
                {
                    if (!AutoAddGroupsMessageShown)
                    {
                        if (bShowDialog == true)
                        {
                            // The first open form becomes the dialog's owner, but only when it can
                            // be used from the calling thread; otherwise the dialog has no owner.
                            Form mdiParent = null;

                            if (Application.OpenForms.Count > 0)
                            {
                                mdiParent = Application.OpenForms[0];
                                if (mdiParent.InvokeRequired)
                                {
                                    mdiParent = null;
                                }
                            }

                            bAdd = CustomMessageBox.ShowDialog(
                               mdiParent,
                               "Information - Groups",
                               "Auto populating database",
                               "The unit uses groups that do not exist in the database." +
                               "\n\n" +
                               "Would you like toolkit to add these groups to the database? " +
                               "\n\n\n (you will not be asked again)",
                               SystemIcons.Information, MessageBoxButtons.YesNo, false) == DialogResult.Yes;
                            // Set after any answer, so a "No" stops all later prompts and leaves
                            // bAdd false for every instance.
                            AutoAddGroupsMessageShown = true;
                        }
                    }

                    if (bAdd)
                    {
                        bContinue = false;

                        // The group address is sent as invariant decimal text, together with this
                        // application's own Address.
                        Network.AddGroupRequest(this.Address, address.ToString(CultureInfo.InvariantCulture));

                        // One 500 ms wait, then up to ten more lookups, each followed by a 500 ms
                        // sleep and a RefreshData call; the calling thread can be blocked for
                        // about 5.5 seconds.
                        System.Threading.Thread.Sleep(500);
                        theGroup = Groups.FirstOrDefault(grp => grp.AddressAsInt == address);
                        var count = 0;
                        while (theGroup == null && count < 10)
                        {
                            Log.Debug("Cannot find the group" + address);
                            theGroup = Groups.FirstOrDefault(grp => grp.AddressAsInt == address);
                            count++;

                            System.Threading.Thread.Sleep(500);
                            Network.RefreshData();
                        }
                        // Restored whether or not the group appeared.
                        bContinue = true; // Set back to true
                    }
                }
            }
            return theGroup;
        }

        public override XmlDocument ReadXmlData(string strXML)
        {
            // Per-item list events are turned off below, and the changed notifications are raised
            // once at the end.
            NotifyPropertyChanging("Groups");
            var readGroups = new List<CBusObjects.CBusGroup>();
            var xmlDocument = base.ReadXmlData(strXML);

            Groups.RaiseListChangedEvents = false;

            var xnlNodeList = xmlDocument.GetElementsByTagName("Group");
            foreach (XmlNode groupNode in xnlNodeList)
            {
                var address = ReadAddressFromXML(groupNode.OuterXml);
                // Only 0 to 254 are read: this skips the 255 placeholder and the -1 that
                // ReadAddressFromXML returns for a missing or non-numeric address.
                if ((address >= 0) && (address <= 254))
                {
                    // create is false, so loading never shows the dialog or sends add requests.
                    var grp = GetGroupByAddress(address, false);
                    if (grp != null)
                    {
                        grp.ReadXmlData(groupNode.OuterXml);
                        readGroups.Add(grp);
                    }
                    else
                    {
                        var newGrp = new CBusObjects.CBusGroup(this);
                        newGrp.ReadXmlData(groupNode.OuterXml);
                        readGroups.Add(newGrp);
                    }
                }
            }

            if (Groups != null)
            {
                var sortedList = new List<CBusObjects.CBusGroup>();

                foreach (var group in readGroups)
                {
                    sortedList.Add(group);
                }

                // Numeric mode subtracts the addresses; with values from 0 to 254 this cannot
                // overflow (3 vs 10 gives -7, so 3 comes first). Otherwise the groups' default
                // comparison is used.
                if (GlobalSoftwareParameters.SortModeGroups == true)
                {
                    sortedList.Sort(
                        delegate(CBusObjects.CBusGroup x, CBusObjects.CBusGroup y) { return x.AddressAsInt - y.AddressAsInt; });
                }
                else
                {
                    sortedList.Sort();
                }
                // Groups that were in the list but are absent from the XML are not part of the
                // rebuilt list.
                Groups.Clear();
                Groups.Add(new CBusObjects.CBusGroup(this, "<Unused>", 255));

                foreach (var group in sortedList)
                {
                    Groups.Add(group);
                }

                // Events come back on, then ResetBindings gives bound controls one refresh for the
                // whole rebuild.
                Groups.RaiseListChangedEvents = true;
                Groups.ResetBindings();
                NotifyPropertyChanged("Groups");
                NotifyPropertyChanged("GroupsUsable");
            }
            return xmlDocument;
        }
    }
}
