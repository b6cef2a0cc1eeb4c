/*
 * Supplies the bindable settings of the navigation page widget, which are stored as unit-level PP
 * attributes such as DynamicGroup and PageNameIndex1 rather than as per-widget bytes. The unit's
 * NavWidgetVariant decides which settings are editable or visible and which labels and icons count
 * as used. TemperatureApplication switches the channel and device fields between plain 0 to 255
 * values and HVAC zone choices. The constructor subscribes to the unit's PropertyChanged so that a
 * variant change can reset the page names and refresh dependent bindings. DyanmicGroupLabel
 * renders a small preview bitmap from the first DLT tag of the chosen dynamic group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Units.NavigationWidgets;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.Units.EDLT.WidgetData
{
    public class PageWidgetData : WidgetBaseData
    {
        public PageWidgetData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            // The handler stays attached to the unit, and this is how variant changes reach this
            // object.
            cBusEDLTWidget.Unit.PropertyChanged += Unit_PropertyChanged;
        }

        /// <summary>
        /// Caption for the NavChannelZoneNumber field. Both it and the value list below switch on
        /// whether TemperatureApplication is 0.
        /// </summary>
        public string ChannelZoneNumberDescription
        {
            get
            {
                if (TemperatureApplication == 0)
                {
                    return "Channel";
                }

                return "Zone Number";
            }
        }

        public override string GetHelpContextId()
        {
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                // One specific catalog number takes its help id from a separate help-context
                // table; all other units use the standard page widget id.
                return SyvenexHelpContextIds.PageWidget;
            }

            return EDLTHelpContextIds.PageWidget;
        }

        /// <summary>
        /// A new list is built on every read. A nonzero TemperatureApplication offers the HVAC zone
        /// constants instead of 0 to 255.
        /// </summary>
        public BindingList<DataStore> ChannelZoneNumberValues
        {
            get
            {
                if (TemperatureApplication == 0)
                {
                    return new BindingList<DataStore>(CommonConstants.ZeroTo255);
                }

                return new BindingList<DataStore>(CommonConstants.HVACZone);
            }
        }

        public int NavChannelZoneNumber
        {
            get
            {
                return ParentWidget.Unit.GetPPAttribute("NavChannelZoneNumber").ValueAsInt;
            }
            set
            {
                // Unlike NavDevIDZoneGroup, this setter raises no change notification.
                ParentWidget.Unit.GetPPAttribute("NavChannelZoneNumber").ValueAsInt = value;
            }
        }

        public string DevIDZoneGroupDescription
        {
            get
            {
                if (TemperatureApplication == 0)
                {
                    return "Device ID";
                }

                return "Zone Group";
            }
        }

        /// <summary>
        /// With TemperatureApplication nonzero, this lists each group of the air conditioning
        /// application by its tag name and numeric address. If that application has no group list,
        /// the result is empty.
        /// </summary>
        public BindingList<DataStore> DevIDZoneGroupValues
        {
            get
            {
                if (TemperatureApplication == 0)
                {
                    return new BindingList<DataStore>(CommonConstants.ZeroTo255);
                }

                BindingList<CBusGroup> hvacGroups = ParentWidget.Unit.Network.GetApplicationByAddress(CBusApplicationConstants.AirConditioning, true).Groups;
                BindingList<DataStore> retVal = new BindingList<DataStore>();

                if (hvacGroups != null)
                {
                    foreach (CBusGroup cBusGroup in hvacGroups)
                    {
                        retVal.Add(new DataStore(cBusGroup.TagName, cBusGroup.AddressAsInt));
                    }
                }
                return retVal;
            }
        }

        public int NavDevIDZoneGroup
        {
            get
            {
                return ParentWidget.Unit.GetPPAttribute("NavDevIDZoneGroup").ValueAsInt;
            }
            set
            {
                ParentWidget.Unit.GetPPAttribute("NavDevIDZoneGroup").ValueAsInt = value;
                NotifyPropertyChanged("NavDevIDZoneGroup");
            }
        }

        public Image DyanmicGroupLabel
        {
            get
            {
                // 255 is treated as no group selected here, and also in NavDynamicLabels and
                // GetDynamicIcons.
                const int NoGroupAddress = 255;

                // Get fast cut out
                if (PageDynamicGroup == NoGroupAddress)
                {
                    return null;
                }

                // Uses the first DLT tag of the selected group in the unit's primary application.
                // No label is drawn when the application, the group or a tag is missing.
                CBusApplication application =
                    ParentWidget.Unit.Network.GetApplicationByAddress(
                        ParentWidget.Unit.PrimaryApplication.PPAttributeValue, true);
                // The group lookup is skipped when the primary application is not found on the
                // network.
                CBusGroup group = application == null ? null : application.GetGroupByAddress(PageDynamicGroup, true, false);
                if (group == null || group.TagsDLT.Count == 0)
                {
                    return null;
                }

                TagDLT tagDLT = group.TagsDLT[0];

                // Get fast cut out
                if (tagDLT.TagType == null || tagDLT.TagType == "TEXT")
                {
                    return null;
                }

                // Each read draws a new 137 by 20 bitmap on a white background, so the caller
                // receives a new image every time.
                Bitmap bitmap = new Bitmap(137, 20);

                if (tagDLT.Image != null)
                {
                    using (Graphics gfx = Graphics.FromImage(bitmap))
                    {
                        gfx.FillRectangle(new SolidBrush(Color.White), 0, 0, bitmap.Width, bitmap.Height);
                        // With an image, the image is drawn 30 pixels in and the text "1 - " sits
                        // to its left at (5,5).
                        gfx.DrawImage(tagDLT.Image, 30, 0);
                        gfx.DrawString(1 + " - ", SystemFonts.DefaultFont, new SolidBrush(Color.Black), 5, 5);
                        gfx.Flush();
                        gfx.Save();
                        gfx.Dispose(); // Frees gfx objects
                    }
                }
                else
                {
                    using (Graphics gfx = Graphics.FromImage(bitmap))
                    {
                        gfx.FillRectangle(new SolidBrush(Color.White), 0, 0, bitmap.Width, bitmap.Height);
                        // Without an image, the tag's TagValue is written after the "1 - " prefix;
                        // for example, a TagValue of Lounge gives "1 - Lounge".
                        gfx.DrawString(1 + " - " + tagDLT.TagValue, SystemFonts.DefaultFont, new SolidBrush(Color.Black),
                            5, 5);
                        gfx.Flush();
                        gfx.Save();
                        gfx.Dispose(); // Frees gfx objects
                    }
                }

                return bitmap;
            }
        }

        public int PageDynamicGroup
        {
            get
            {
                return ParentWidget.Unit.GetPPAttribute("DynamicGroup").ValueAsInt;
            }
            set
            {
                // Writing an unchanged value raises nothing. A real change also announces
                // DyanmicGroupLabel so that a bound preview is redrawn.
                if (ParentWidget.Unit.GetPPAttribute("DynamicGroup").ValueAsInt != value)
                {
                    ParentWidget.Unit.GetPPAttribute("DynamicGroup").ValueAsInt = value;
                    NotifyPropertyChanged("PageDynamicGroup");
                    NotifyPropertyChanged("DyanmicGroupLabel");
                }
            }
        }

        public int TemperatureApplication
        {
            get
            {
                return ParentWidget.Unit.GetPPAttribute("TemperatureApplication").ValueAsInt;
            }
            set
            {
                ParentWidget.Unit.GetPPAttribute("TemperatureApplication").ValueAsInt = value;
                NotifyPropertyChanged("TemperatureApplication");
            }
        }

        public bool NavDynLabelEditable
        {
            get
            {
                // True only for the DynLabelAndIcon variant. NavDynGroupEditable,
                // NavStaticTextVisible and NavSelectableLabel all build on this result.
                if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.DynLabelAndIcon)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// DefaultValue is metadata only. The getter computes its result and is true for the two
        /// dynamic-label variants.
        /// </summary>
        [DefaultValue(true)]
        public bool NavDynGroupEditable
        {
            get
            {
                if ((ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.DynLabelAndButtons) || NavDynLabelEditable)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The same metadata-only DefaultValue applies; the logo is editable only in the
        /// DynLabelAndButtons variant.
        /// </summary>
        [DefaultValue(true)]
        public bool NavLogoEditable
        {
            get
            {
                if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.DynLabelAndButtons)
                {
                    return true;
                }

                return false;
            }
        }

        public BindingList<CBusGroup> SelectedApplicationGroups
        {
            get
            {
                // Any exception from the unit's group lookup is logged and replaced by an empty
                // list, so a failure shows as no groups.
                try
                {
                    return ParentWidget.Unit.PrimaryApplicationGroups;
                }
                catch (Exception ex)
                {
                    SharpLogger.Log.LogException(ex);
                    return new BindingList<CBusGroup>();
                }
            }
        }

        public BindingList<DataStore> NavDynamicLabels
        {
            get
            {
                const int NoGroupAddress = 255;

                CBusGroup selectedGroup =
                    ParentWidget.Unit.Network.GetApplicationByAddress(
                        ParentWidget.Unit.PrimaryApplication.PPAttributeValue, true).GetGroupByAddress(PageDynamicGroup, true, false);
                // A missing group or the 255 no-group address yields an empty list; otherwise the
                // group's DynamicAll list is returned as it is.
                if (selectedGroup == null || selectedGroup.AddressAsInt == NoGroupAddress)
                {
                    return new BindingList<DataStore>();
                }

                return selectedGroup.DynamicAll;
            }
        }

        public bool NavTempEditable
        {
            get
            {
                // Temperature fields are editable in both the display-only variant and the
                // display-with-schedule variant.
                if ((ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.TemperatureDisplay) || (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.TempDisplayAndSchedule))
                {
                    return true;
                }

                return false;
            }
        }

        public bool NavZoneGroupEditEnable
        {
            get
            {
                // Accepts 0 to 254 only, so 255 (byte.MaxValue) and negative values disable zone
                // group editing; for example, 254 gives true and 255 gives false.
                if (NavDevIDZoneGroup > -1 && NavDevIDZoneGroup < byte.MaxValue)
                {
                    return true;
                }

                return false;
            }
        }

        public BindingList<DataStore> NavSelectableLabel
        {
            get
            {
                // Under DynLabelAndIcon the choices are the dynamic group's labels; in every other
                // variant they are the unit's suggested static texts.
                if (NavDynLabelEditable)
                {
                    return NavDynamicLabels;
                }

                return ParentWidget.Unit.StaticTextSuggest;
            }
        }


        public bool NavStaticTextVisible
        {
            get
            {
                // Static text is visible in the StaticText and DynLabelAndIcon variants, but
                // editable, below, only in StaticText.
                if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.StaticText || NavDynLabelEditable)
                {
                    return true;
                }

                return false;
            }
        }

        public bool NavStaticTextEditable
        {
            get
            {
                if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.StaticText)
                {
                    return true;
                }

                return false;
            }
        }

        public int PageNameIndex1
        {
            get
            {
                return ParentWidget.Unit.GetPPAttribute("PageNameIndex1").ValueAsInt;
            }
            set { ParentWidget.Unit.GetPPAttribute("PageNameIndex1").ValueAsInt = value; }
        }

        public string PageName1
        {
            get
            {
                // Only indexes 0 to 63 are looked up in StaticLabels. For example, an index of 64
                // or -1 reads as an empty name instead of indexing outside that range.
                if ((PageNameIndex1 < 0) || (PageNameIndex1 > 63))
                {
                    return String.Empty;
                }

                return ParentWidget.Unit.StaticLabels[PageNameIndex1].Name;
            }
            set
            {
                // A null name is ignored. Other text is turned into an index by the unit's
                // GetStaticTextIndex and stored in PageNameIndex1.
                if (value != null)
                    PageNameIndex1 = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }

        public int PageNameIndex2
        {
            get { return ParentWidget.Unit.GetPPAttribute("PageNameIndex2").ValueAsInt; }
            set { ParentWidget.Unit.GetPPAttribute("PageNameIndex2").ValueAsInt = value; }
        }

        public string PageName2
        {
            get
            {
                // Same 0 to 63 guard as PageName1.
                if ((PageNameIndex2 < 0) || (PageNameIndex2 > 63))
                {
                    return String.Empty;
                }

                return ParentWidget.Unit.StaticLabels[PageNameIndex2].Name;
            }
            set
            {
                // Same name-to-index mapping as PageName1, stored in PageNameIndex2.
                if (value != null)
                    PageNameIndex2 = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }

        public int PageNameIndex3
        {
            get { return ParentWidget.Unit.GetPPAttribute("PageNameIndex3").ValueAsInt; }
            set { ParentWidget.Unit.GetPPAttribute("PageNameIndex3").ValueAsInt = value; }
        }

        public string PageName3
        {
            get
            {
                // Same 0 to 63 guard as PageName1.
                if ((PageNameIndex3 < 0) || (PageNameIndex3 > 63))
                {
                    return String.Empty;
                }

                return ParentWidget.Unit.StaticLabels[PageNameIndex3].Name;
            }
            set
            {
                // Same name-to-index mapping, stored in PageNameIndex3.
                if (value != null)
                    PageNameIndex3 = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }

        public int PageNameIndex4
        {
            get { return ParentWidget.Unit.GetPPAttribute("PageNameIndex4").ValueAsInt; }
            set { ParentWidget.Unit.GetPPAttribute("PageNameIndex4").ValueAsInt = value; }
        }

        public string PageName4
        {
            get
            {
                // Same 0 to 63 guard as PageName1.
                if ((PageNameIndex4 < 0) || (PageNameIndex4 > 63))
                {
                    return String.Empty;
                }

                return ParentWidget.Unit.StaticLabels[PageNameIndex4].Name;
            }
            set
            {
                // Same name-to-index mapping, stored in PageNameIndex4.
                if (value != null)
                    PageNameIndex4 = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }

        #region OverrideWidgetBase

        public override HashSet<TagDLT> GetDynamicIcons()
        {
            // Icons are collected only for the two dynamic-label variants, and only when the
            // application exists and the group exists, is not 255 and has at least one DLT tag.
            HashSet<TagDLT> retVal = new HashSet<TagDLT>();

            if (ParentWidget.Unit.NavWidgetVariant == (int) NavigationWidgetVariant.DynLabelAndButtons ||
                ParentWidget.Unit.NavWidgetVariant == (int) NavigationWidgetVariant.DynLabelAndIcon)
            {
                CBusApplication application = ParentWidget.Unit.Network.GetApplicationByAddress(ParentWidget.Unit.PrimaryApplication.PPAttributeValue, true);

                if(application != null)
                {
                    CBusGroup group = application.GetGroupByAddress(PageDynamicGroup, true, false);

                    if (group != null && group.AddressAsInt != byte.MaxValue && group.TagsDLT.Count > 0)
                    {
                        // DynLabelAndButtons keeps only tags whose Variant is 0, while
                        // DynLabelAndIcon keeps every tag in TagsDLTAll; the HashSet drops
                        // repeats.
                        if (ParentWidget.Unit.NavWidgetVariant == (int) NavigationWidgetVariant.DynLabelAndButtons)
                        {
                            if (group.TagsDLTAll != null)
                            {
                                foreach (TagDLT tagDLT in group.TagsDLTAll)
                                {
                                    if (tagDLT.Variant == 0)
                                    {
                                        retVal.Add(tagDLT);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if(group.TagsDLTAll != null)
                            {
                                foreach (TagDLT tagDLT in group.TagsDLTAll)
                                {
                                    retVal.Add(tagDLT);
                                }
                            }
                        }
                    }    
                }
            }

            return retVal;
        }

        /// <summary>
        /// Allows Unit level to see all static labels (desired in all instances)
        /// </summary>
        /// <returns></returns>
        public override HashSet<int> GetUsedStaticText()
        {
            // Starts from the base empty set, and only the StaticText variant adds the four page
            // name indexes. Repeats collapse, so indexes 2, 2, 5 and 0 give the set 2, 5, 0.
            HashSet<int> retVal = base.GetUsedStaticText();

            if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.StaticText)
            {
                retVal.Add(PageNameIndex1);
                retVal.Add(PageNameIndex2);
                retVal.Add(PageNameIndex3);
                retVal.Add(PageNameIndex4);

            }

            return retVal;
        }
        #endregion

        private void Unit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a NavWidgetVariant change matters; any other unit property is ignored.
            if (e.PropertyName == "NavWidgetVariant")
            {
                if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.DynLabelAndIcon)
                {
                    // Switching to DynLabelAndIcon puts all four index attributes back to 0.
                    PageNameIndex1 = 0;
                    PageNameIndex2 = 0;
                    PageNameIndex3 = 0;
                    PageNameIndex4 = 0;
                }
                else if (ParentWidget.Unit.NavWidgetVariant == (int)NavigationWidgetVariant.StaticText)
                {
                    // Switching to StaticText resets the names through the PageName setters, so
                    // each index becomes whatever GetStaticTextIndex gives for empty text. Other
                    // variants keep their indexes.
                    PageName1 = "";
                    PageName2 = "";
                    PageName3 = "";
                    PageName4 = "";
                }

                // These go through NotifyPropertyChanged, so they are dropped while
                // WidgetBaseData.DoNotFireNotifyPropertyChanged is set.
                NotifyPropertyChanged("NavStaticTextVisible");
                NotifyPropertyChanged("NavWidgetVariant");

                NotifyPropertyChanged("DyanmicGroupLabel");
            }
        }
    }
}
