/*
 * Defines lists of captioned codes for widget types, macro functions, formats, colours and other
 * settings, plus a progress notifier and a programming-parameter adapter. CommonConstants fills
 * its fixed lists from instance field initializers and exposes most of them through getters that
 * return the same list objects. ActivityDuration, LongPress and DebounceTime call
 * CreateSpanValueList on every read, while ZeroTo255 is built once by the constructor.
 * LoadSaveProgressReport stores two progress counters and passes each change to one callback.
 * PPDataMapper resolves a named programming parameter from a unit once and forwards integer and
 * string reads and writes to it.
 */
using System;
using System.Collections.Generic;

namespace CBusLogicModel.Utilities
{
    /// <summary>
    /// The common constants.
    /// </summary>
    public class CommonConstants
    {
        /// <summary>
        /// Equals the value of the "Static Text" entry in lFunctionStatusTypes and its Shutter,
        /// MRA, Timer, Scenes and RCP variants, so a selected status value can be compared against
        /// this constant without searching those lists.
        /// </summary>
        public const int StaticTextStatus = 5;

        /// <summary>
        /// Equals the "Static Text" value in lLabelTypes. In lLabelTypesScene the value 3 belongs
        /// to "Scene Label" instead, so this constant identifies static text only within the
        /// non-scene label list.
        /// </summary>
        public const int StaticTextLabel = 3;

        /// <summary>
        /// Entries are ordered alphabetically by caption rather than by value, so list position and
        /// code usually differ ("Enable" is second but carries 14); match entries by value. Each
        /// CommonConstants instance builds its own copy of this and every other list field.
        /// </summary>
        public List<DataStore> LWidgetTypesInt = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Enable", 14),
            new DataStore("Fan Control", 4),
            new DataStore("HVAC Temperature Display", 13),
            new DataStore("Lighting", 2),
            new DataStore("Measurement", 12),
            new DataStore("MRA Zone Control", 7),
            new DataStore("MRA Source Select", 8),
            new DataStore("MRA Source Control", 9),
            new DataStore("Multi-Level", 16),
            new DataStore("Scene", 6),
            new DataStore("Shutter Relay", 3),
            new DataStore("Timer", 5),
            new DataStore("Time & Date", 10),
            new DataStore("Time & Date (2 Slice)", 11),
            new DataStore("Room Courtesy Panel", 15),
        };

        /// <summary>
        /// Holds the same entries as LWidgetTypesInt except "Time &amp; Date (2 Slice)" (11).
        /// </summary>
        public List<DataStore> LWidgetTypesFunctionPages = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Enable", 14),
            new DataStore("Fan Control", 4),
            new DataStore("HVAC Temperature Display", 13),
            new DataStore("Lighting", 2),
            new DataStore("Measurement", 12),
            new DataStore("MRA Zone Control", 7),
            new DataStore("MRA Source Select", 8),
            new DataStore("MRA Source Control", 9),
            new DataStore("Multi-Level", 16),
            new DataStore("Scene", 6),
            new DataStore("Shutter Relay", 3),
            new DataStore("Timer", 5),
            new DataStore("Time & Date", 10),
            new DataStore("Room Courtesy Panel", 15),
        };

        /// <summary>
        /// Keeps only Blank and the display widgets HVAC Temperature Display, Measurement and the
        /// two Time &amp; Date entries, using the same codes as LWidgetTypesInt.
        /// </summary>
        public List<DataStore> LWidgetTypesScreenSaverInt = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("HVAC Temperature Display", 13),
            new DataStore("Measurement", 12),
            new DataStore("Time & Date", 10),
            new DataStore("Time & Date (2 Slice)", 11),
        };

        /// <summary>
        /// Matches LWidgetTypesScreenSaverInt without the two-slice entry (11), in the same way
        /// that LWidgetTypesFunctionPages relates to LWidgetTypesInt.
        /// </summary>
        public List<DataStore> LWidgetTypesScreenSaverIntNo2Slice = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("HVAC Temperature Display", 13),
            new DataStore("Measurement", 12),
            new DataStore("Time & Date", 10),
        };

        /// <summary>
        /// Holds single-key macro codes 8 to 25 in ascending order, plus "Unused" at 255. The
        /// dual-key lists below reuse these codes. For example, "Off / On" is "10|9", which matches
        /// Off = 10 and On = 9 here.
        /// </summary>
        public List<DataStore> LBaseMacroFunctions = new List<DataStore>
        {
            new DataStore("Toggle", 8),
            new DataStore("On", 9),
            new DataStore("Off", 10),
            new DataStore("Toggle Dimmer Down", 11),
            new DataStore("Toggle Dimmer Up", 12),
            new DataStore("Toggle Dimmer Down (Mem)", 13),
            new DataStore("Toggle Dimmer Up (Mem)", 14),
            new DataStore("Dimmer Down", 15),
            new DataStore("Dimmer Up", 16),
            new DataStore("Down", 17),
            new DataStore("Up", 18),
            new DataStore("Soft Down", 19),
            new DataStore("Soft Up", 20),
            new DataStore("Nudge Down", 21),
            new DataStore("Nudge Up", 22),
            new DataStore("Preset 1", 23),
            new DataStore("Preset 2", 24),
            new DataStore("Bell Press", 25),
            new DataStore("Unused", 255),
        };

        /// <summary>
        /// Scene macro codes continue at 26 to 33. "Unused" keeps the 255 value used in
        /// LBaseMacroFunctions, so 255 means unused whichever list is consulted.
        /// </summary>
        public List<DataStore> LSceneMacroFunctions = new List<DataStore>
        {
            new DataStore("Scene Off", 26),
            new DataStore("Scene Set", 27),
            new DataStore("Scene Off Down", 28),
            new DataStore("Scene On Up", 29),
            new DataStore("Scene Cycle Down", 30),
            new DataStore("Scene Cycle Up", 31),
            new DataStore("Scene Nudge Down", 32),
            new DataStore("Scene Nudge Up", 33),
            new DataStore("Unused", 255),
        };

        /// <summary>
        /// Timer codes 34 and 35 follow the scene range. lDualKeyMacroFunctionsTimer pairs them as
        /// "35|34", so Toggle Timer comes first there although Re-Trigger is listed first here.
        /// </summary>
        public List<DataStore> LTimerMacroFunctions = new List<DataStore>
        {
            new DataStore("Re-Trigger", 34),
            new DataStore("Toggle Timer", 35),
            new DataStore("Unused", 255),
        };

        /// <summary>
        /// The l shutter relay key function.
        /// </summary>
        public List<DataStore> lShutterRelayKeyFunction = new List<DataStore>
        {
            new DataStore("2 Key", 0),
            new DataStore("2 Key with Presets", 1),
        };

        /// <summary>
        /// Each value is a string of two macro codes joined by '|'. The first code belongs to the
        /// first half of the caption. For example, "Ramp Down / Ramp Up" is "17|18", the Down and
        /// Up codes from LBaseMacroFunctions. "&lt;Unused&gt;" pairs 255 with itself.
        /// </summary>
        public List<DataStore> lDualKeyMacroFunctionsLighting = new List<DataStore>
        {
            new DataStore("<Unused>", "255|255"),
            new DataStore("Bell Press / Bell Press", "25|25"),
            new DataStore("Dimmer Down / Dimmer Up (Toggle)", "11|12"),
            new DataStore("Dimmer Down / Dimmer Up (Memory Toggle)", "13|14"),
            new DataStore("Dimmer Down / Dimmer Up", "15|16"),
            new DataStore("Nudge Down / Nudge Up", "21|22"),
            new DataStore("Off / On", "10|9"),
            new DataStore("Off / Preset 1", "10|23"),
            new DataStore("Ramp Down / Ramp Up", "17|18"),
            new DataStore("Soft Down / Soft Up (Dimmer)", "19|20"),
            new DataStore("Toggle / Toggle", "8|8"),
        };

        /// <summary>
        /// Has one pairing, built from the base Off (10) and Preset 1 (23) codes.
        /// </summary>
        public List<DataStore> lDualKeyMacroFunctionsEnable = new List<DataStore>
        {
            new DataStore("Off / Preset", "10|23"),
        };

        /// <summary>
        /// Unlike the other dual-key lists, these values are single integers rather than '|'-joined
        /// strings, so a reader of this list gets an int, not a pair to split.
        /// </summary>
        public List<DataStore> lDualKeyMacroFunctionsRCP = new List<DataStore>
        {
            new DataStore("<Unused>", 255),
            new DataStore("Bell Press", 25),
        };

        /// <summary>
        /// Pairs come from LSceneMacroFunctions. "Off / On" is "26|27", that is, Scene Off and
        /// Scene Set. The cycle pair "30|31" uses Scene Cycle Down and Scene Cycle Up.
        /// </summary>
        public List<DataStore> lDualKeyMacroFunctionsScenes = new List<DataStore>
        {
            new DataStore("Cycle Down / Cycle Up", "30|31"),
            new DataStore("Off / On", "26|27"),
            new DataStore("Off & Ramp Down / On & Ramp Up", "28|29"),
            new DataStore("Off & Nudge Down / On & Nudge Up", "32|33"),
        };

        public List<DataStore> lDualKeyMacroFunctionsTimer = new List<DataStore>
        {
            new DataStore("Toggle / Retrigger", "35|34"),
        };

        /// <summary>
        /// Each caption shows its layout with a worked example. Values run 0 to 7 in list order.
        /// </summary>
        public List<DataStore> LDateFormat = new List<DataStore>
        {
            new DataStore("dddd dd Mmm (eg Tuesday 29 May)", 0),
            new DataStore("ddd dd Mmm (eg Tue 29 May)", 1),
            new DataStore("ddd dd/mm (eg Tue 29/5)", 2),
            new DataStore("ddd mm/dd (eg Tue 5/29)", 3),
            new DataStore("dd/mm (eg 29/5)", 4),
            new DataStore("mm/dd (eg 5/29)", 5),
            new DataStore("dd Mmm (eg 29 May)", 6),
            new DataStore("Mmm dd (eg May 29)", 7),
        };

        /// <summary>
        /// Values run 0 to 2 in list order, with Auto at 0.
        /// </summary>
        public List<DataStore> LFontStyle = new List<DataStore>
        {
            new DataStore("Auto", 0),
            new DataStore("Medium", 1),
            new DataStore("Small", 2),
        };

        /// <summary>
        /// Shares codes 1 to 7 with LScreenColours. Code 0 here is "None" rather than Black, and
        /// only this list has Orange at 8.
        /// </summary>
        public List<DataStore> LKeyColours = new List<DataStore>
        {
            new DataStore("None", 0),
            new DataStore("White", 1),
            new DataStore("Red", 2),
            new DataStore("Green", 3),
            new DataStore("Blue", 4),
            new DataStore("Cyan", 5),
            new DataStore("Magenta", 6),
            new DataStore("Yellow", 7),
            new DataStore("Orange", 8),
        };

        public List<DataStore> LLabelAlignment = new List<DataStore>
        {
            new DataStore("Left", 0),
            new DataStore("Centre", 1),
            new DataStore("Right", 2),
        };

        /// <summary>
        /// Values start at 1, so no proximity mode carries 0.
        /// </summary>
        public List<DataStore> LProximityMode = new List<DataStore>
        {
            new DataStore("Wake Unit", 1),
            new DataStore("Primary Event", 2),
            new DataStore("Trigger Event", 3),
        };

        /// <summary>
        /// Values start at 1, as in LProximityMode.
        /// </summary>
        public List<DataStore> LQuickStatus = new List<DataStore>
        {
            new DataStore("Page Key", 1),
            new DataStore("Background Colour", 2),
            new DataStore("Text Colour", 3),
        };

        public List<DataStore> LScreenColours = new List<DataStore>
        {
            new DataStore("Black", 0),
            new DataStore("White", 1),
            new DataStore("Red", 2),
            new DataStore("Green", 3),
            new DataStore("Blue", 4),
            new DataStore("Cyan", 5),
            new DataStore("Magenta", 6),
            new DataStore("Yellow", 7),
        };

        /// <summary>
        /// Entries are in display order, not value order: the codes run 3, 1, 0, 2. Store a
        /// selection by its value, not its index.
        /// </summary>
        public List<DataStore> LTimeFormat = new List<DataStore>
        {
            new DataStore("12 hour", 3),
            new DataStore("24 hour", 1),
            new DataStore("12 hour (am/pm)", 0),
            new DataStore("12 hour (AM/PM)", 2),
        };

        /// <summary>
        /// Has the same three values as TimeDate, sorted by caption, so Date (1) comes before Time
        /// (0).
        /// </summary>
        public List<DataStore> l2SliceTimeDateStatus = new List<DataStore>
        {
            new DataStore("Date", 1),
            new DataStore("Time", 0),
            new DataStore("Time & Date", 2),
        };

        public List<DataStore> lTemperatureUnits = new List<DataStore>
        {
            new DataStore("Celsius", 0),
            new DataStore("Fahrenheit", 1),
        };

        /// <summary>
        /// Values have gaps (0, 3, 10). Value 3 equals StaticTextLabel, and 10 is also the "Dynamic
        /// Label/Icon" value in the function-status lists.
        /// </summary>
        public List<DataStore> lLabelTypes = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Dynamic Label/Icon", 10),
            new DataStore("Static Text", 3),
        };

        /// <summary>
        /// Splits the dynamic choice into separate Label (1) and Icon (2) entries. Value 3 here
        /// means "Scene Label", not static text.
        /// </summary>
        public List<DataStore> lLabelTypesScene = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Dynamic Label", 1),
            new DataStore("Dynamic Icon", 2),
            new DataStore("Scene Label", 3),
        };

        /// <summary>
        /// Values 0 to 15 are contiguous and follow list order, so here position and code coincide.
        /// </summary>
        public List<DataStore> lRampRate = new List<DataStore>
        {
            new DataStore("Instant", 0),
            new DataStore("4 seconds", 1),
            new DataStore("8 seconds", 2),
            new DataStore("12 seconds", 3),
            new DataStore("20 seconds", 4),
            new DataStore("30 seconds", 5),
            new DataStore("40 seconds", 6),
            new DataStore("1 minute", 7),
            new DataStore("1.5 minutes", 8),
            new DataStore("2 minutes", 9),
            new DataStore("3 minutes", 10),
            new DataStore("5 minutes", 11),
            new DataStore("7 minutes", 12),
            new DataStore("10 minutes", 13),
            new DataStore("15 minutes", 14),
            new DataStore("17 minutes", 15),
        };

        public List<DataStore> lSceneCycleVariants = new List<DataStore>
        {
            new DataStore("Set Scene", 0),
            new DataStore("Select Scene", 1),
        };

        /// <summary>
        /// The l function status types.
        /// </summary>
        public List<DataStore> lFunctionStatusTypes = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Bar", 3),
            new DataStore("Dynamic Label/Icon", 10),
            new DataStore("Level", 1),
            new DataStore("Percent", 2),
            new DataStore("Static Text", 5),
        };

        /// <summary>
        /// Has the same entries as l2SliceTimeDateStatus, but in value order. Unlike most lists
        /// here, it is used directly as a public field with no property wrapper.
        /// </summary>
        public List<DataStore> TimeDate = new List<DataStore>
        {
            new DataStore("Time", 0),
            new DataStore("Date", 1),
            new DataStore("Time & Date", 2),
        };

        /// <summary>
        /// Has the same content as lFunctionStatusTypesRCP: only Blank, Dynamic Label/Icon and
        /// Static Text.
        /// </summary>
        public List<DataStore> lFunctionStatusTypesShutter = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Dynamic Label/Icon", 10),
            new DataStore("Static Text", 5),
        };

        /// <summary>
        /// Drops Dynamic Label/Icon (10) from the full status list and keeps Bar, Level, Percent
        /// and Static Text.
        /// </summary>
        public List<DataStore> lFunctionStatusTypesMRA = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Bar", 3),
            new DataStore("Level", 1),
            new DataStore("Percent", 2),
            new DataStore("Static Text", 5),
        };

        /// <summary>
        /// Adds "Timer" (4), a value that appears in no other status list.
        /// </summary>
        public List<DataStore> lFunctionStatusTypesTimer = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Dynamic Label/Icon", 10),
            new DataStore("Static Text", 5),
            new DataStore("Timer", 4),
        };

        /// <summary>
        /// Uses 6 and 7 for separate dynamic label and icon entries instead of the combined 10 used
        /// in the other status lists.
        /// </summary>
        public List<DataStore> lFunctionStatusTypesScenes = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Dynamic Label", 6),
            new DataStore("Dynamic Icon", 7),
            new DataStore("Static Text", 5),
        };

        public List<DataStore> lFunctionStatusTypesRCP = new List<DataStore>
        {
            new DataStore("Blank", 0),
            new DataStore("Dynamic Label/Icon", 10),
            new DataStore("Static Text", 5),
        };

        public List<DataStore> lDefaultPage = new List<DataStore>
        {
            new DataStore("Last Active Page", 0),
            new DataStore("Page 1", 1),
        };

        /// <summary>
        /// Values are 0 and 2; no entry uses 1.
        /// </summary>
        public List<DataStore> lTimeoutPage = new List<DataStore>
        {
            new DataStore("Page 1", 0),
            new DataStore("Standby Page", 2),
        };

        /// <summary>
        /// Codes 0 to 7 are contiguous, and Blank jumps to 15.
        /// </summary>
        public List<DataStore> lNavigationWidgetOptions = new List<DataStore>
        {
            new DataStore("Time", 0),
            new DataStore("Date", 1),
            new DataStore("Time + Date", 2),
            new DataStore("Time + Temperature", 3),
            new DataStore("Date + Temperature", 4),
            new DataStore("Logo", 5),
            new DataStore("Page Names", 6),
            new DataStore("Dynamic Labels", 7),
            new DataStore("Blank", 15),
        };

        public List<DataStore> lNavigationTempApplications = new List<DataStore>
        {
            new DataStore("Measurement", 0),
            new DataStore("HVAC", 1),
        };

        /// <summary>
        /// Reuses the base Dimmer Down/Up codes (15|16) and Nudge Down/Up codes (21|22) under MRA
        /// captions.
        /// </summary>
        public List<DataStore> lDualKeyMacroFunctionsMRA = new List<DataStore>
        {
            new DataStore("Decrease / Increase", "15|16"),
            new DataStore("Nudge Down / Nudge Up", "21|22"),
        };

        public List<DataStore> lMRAControlVariants = new List<DataStore>
        {
            new DataStore("Volume Control", 0),
            new DataStore("Treble Control", 1),
            new DataStore("Bass Control", 2),
            new DataStore("Balance Control", 3),
        };

        /// <summary>
        /// The l mra multiplexer.
        /// </summary>
        public List<DataStore> lMRAMultiplexer = new List<DataStore>
        {
            new DataStore("1", 0),
            new DataStore("2", 1),
            new DataStore("3", 2),
        };

        /// <summary>
        /// The l mra zone.
        /// </summary>
        public List<DataStore> lMRAZone = new List<DataStore>
        {
            new DataStore("Zone 1", 0),
            new DataStore("Zone 2", 1),
            new DataStore("Zone 3", 2),
            new DataStore("Zone 4", 3),
            new DataStore("Zone 5", 4),
            new DataStore("Zone 6", 5),
            new DataStore("Zone 7", 6),
            new DataStore("Zone 8", 7),
        };

        public List<DataStore> lMRASourceSelectVariant = new List<DataStore>
        {
            new DataStore("Next / Previous", 0),
            new DataStore("One Absolute", 1),
            new DataStore("Two Absolute", 2),
        };

        /// <summary>
        /// Captions are 1-based while values are 0-based: "Source 1" is 0 and "Source 7" is 6.
        /// lMRAZone follows the same offset.
        /// </summary>
        public List<DataStore> lMRAAbsoluteSource = new List<DataStore>
        {
            new DataStore("Source 1", 0),
            new DataStore("Source 2", 1),
            new DataStore("Source 3", 2),
            new DataStore("Source 4", 3),
            new DataStore("Source 5", 4),
            new DataStore("Source 6", 5),
            new DataStore("Source 7", 6),
        };

        public List<DataStore> lMRASourceControlVariant = new List<DataStore>
        {
            new DataStore("Dynamic 1", 0),
            new DataStore("Dynamic 2", 1),
            new DataStore("Dynamic 1 & 2", 2),
        };

        /// <summary>
        /// Unlike lMRAZone, each zone number equals its value here, because 0 is taken by
        /// "Unswitched".
        /// </summary>
        public List<DataStore> lHVACZone = new List<DataStore>
        {
            new DataStore("Unswitched", 0),
            new DataStore("Zone 1", 1),
            new DataStore("Zone 2", 2),
            new DataStore("Zone 3", 3),
            new DataStore("Zone 4", 4),
        };

        public List<DataStore> lNightlightColourVariants = new List<DataStore>
        {
            new DataStore("Off Colour", 0),
            new DataStore("On Colour", 1),
            new DataStore("Page Key Colour", 2),
            new DataStore("Quick Status Colour", 3),
        };

        /// <summary>
        /// Only ZeroTo255 is built here. Every fixed list is already filled by its field
        /// initializer before this body runs.
        /// </summary>
        public CommonConstants()
        {
            // Yields 256 entries with values 0 to 255. Because the suffix is empty, each caption
            // is the number followed by a space, for example "7 " carrying 7.
            ZeroTo255 = CreateSpanValueList(0, 1, 256, string.Empty);
        }

        /// <summary>
        /// Returns the field itself, like the other list getters, so adding to or editing the
        /// returned list changes what every later caller of this instance sees.
        /// </summary>
        public List<DataStore> HVACZone
        {
            get { return this.lHVACZone; }
        }

        public List<DataStore> MRASourceSelectVariant
        {
            get { return this.lMRASourceSelectVariant; }
        }

        public List<DataStore> MRAAbsoluteSource
        {
            get { return this.lMRAAbsoluteSource; }
        }

        public List<DataStore> MRASourceControlVariant
        {
            get { return this.lMRASourceControlVariant; }
        }

        public List<DataStore> MRAZone
        {
            get { return this.lMRAZone; }
        }

        /// <summary>
        /// Gets the mra multiplexer.
        /// </summary>
        public List<DataStore> MRAMultiplexer
        {
            get { return this.lMRAMultiplexer; }
        }

        /// <summary>
        /// Gets the mra control variants.
        /// </summary>
        public List<DataStore> MRAControlVariants
        {
            get { return this.lMRAControlVariants; }
        }

        /// <summary>
        /// Gets the dual key macro functions mra.
        /// </summary>
        public List<DataStore> DualKeyMacroFunctionsMRA
        {
            get { return this.lDualKeyMacroFunctionsMRA; }
        }

        public List<DataStore> WidgetTypes
        {
            get { return LWidgetTypesInt; }
        }

        public List<DataStore> WidgetTypesFunctionPages
        {
            get { return LWidgetTypesFunctionPages; }
        }

        public List<DataStore> WidgetTypesTimeOut
        {
            get { return LWidgetTypesScreenSaverInt; }
        }

        public List<DataStore> WidgetTypesTimeOutNo2Slice
        {
            get { return LWidgetTypesScreenSaverIntNo2Slice; }
        }

        public List<DataStore> MacroFunctions
        {
            get { return LBaseMacroFunctions; }
        }

        public List<DataStore> SceneMacroFunctions
        {
            get { return LSceneMacroFunctions; }
        }

        public List<DataStore> TimerMacroFunctions
        {
            get { return LTimerMacroFunctions; }
        }

        /// <summary>
        /// Gets the ramp rates.
        /// </summary>
        public List<DataStore> RampRates
        {
            get { return this.lRampRate; }
        }

        public List<DataStore> ProximityMode
        {
            get { return LProximityMode; }
        }

        /// <summary>
        /// Gets the screen colours.
        /// </summary>
        public List<DataStore> ScreenColours
        {
            get { return this.LScreenColours; }
        }

        /// <summary>
        /// Gets the key colours.
        /// </summary>
        public List<DataStore> KeyColours
        {
            get { return this.LKeyColours; }
        }

        /// <summary>
        /// Gets the quick status.
        /// </summary>
        public List<DataStore> QuickStatus
        {
            get { return this.LQuickStatus; }
        }

        /// <summary>
        /// Gets the font style.
        /// </summary>
        public List<DataStore> FontStyle
        {
            get { return this.LFontStyle; }
        }

        /// <summary>
        /// Gets the label alignment.
        /// </summary>
        public List<DataStore> LabelAlignment
        {
            get { return LLabelAlignment; }
        }

        /// <summary>
        /// Gets the time format.
        /// </summary>
        public List<DataStore> TimeFormat
        {
            get { return LTimeFormat; }
        }

        /// <summary>
        /// Gets the date format.
        /// </summary>
        public List<DataStore> DateFormat
        {
            get { return LDateFormat; }
        }

        /// <summary>
        /// Gets the shutter relay key functions.
        /// </summary>
        public List<DataStore> ShutterRelayKeyFunctions
        {
            get { return this.lShutterRelayKeyFunction; }
        }

        /// <summary>
        /// Gets the TwoSliceTimeStatus.
        /// </summary>
        public List<DataStore> TwoSliceTimeDateStatus
        {
            get { return this.l2SliceTimeDateStatus; }
        }

        /// <summary>
        /// Gets the activity duration.
        /// </summary>
        public List<DataStore> ActivityDuration
        {
            // Builds a new list on every read: 255 entries, values 1 to 255, each captioned with
            // that many seconds. Value 1 gets the singular "1 second" because the product is 1 and
            // the suffix ends in s.
            get { return CreateSpanValueList(1, 1, 256, "seconds"); }
        }

        /// <summary>
        /// Gets the long press.
        /// </summary>
        public List<DataStore> LongPress
        {
            // Also rebuilt on each read. The caption scales the step by 25 ms while the stored
            // value stays the raw step, so value 1 reads "25 ms" and value 255 reads "6375 ms".
            get { return CreateSpanValueList(1, 25, 256, "ms"); }
        }

        /// <summary>
        /// Gets the debounce time.
        /// </summary>
        public List<DataStore> DebounceTime
        {
            // Uses the same scaling as LongPress but starts at step 0, giving 256 entries from "0
            // ms" (0) to "6375 ms" (255).
            get { return CreateSpanValueList(0, 25, 256, "ms"); }
        }

        /// <summary>
        /// Gets the scene cycle variants.
        /// </summary>
        public List<DataStore> SceneCycleVariants
        {
            get { return this.lSceneCycleVariants; }
        }

        /// <summary>
        /// Gets the dual key macro functions lighting.
        /// </summary>
        public List<DataStore> DualKeyMacroFunctionsLighting
        {
            get { return lDualKeyMacroFunctionsLighting; }
        }

        /// <summary>
        /// Gets the dual key macro functions enable.
        /// </summary>
        public List<DataStore> DualKeyMacroFunctionsEnable
        {
            get { return lDualKeyMacroFunctionsEnable; }
        }

        /// <summary>
        /// Gets the dual key macro functions scene.
        /// </summary>
        public List<DataStore> DualKeyMacroFunctionsScene
        {
            get { return this.lDualKeyMacroFunctionsScenes; }
        }

        /// <summary>
        /// Gets the dual key macro function timer.
        /// </summary>
        public List<DataStore> DualKeyMacroFunctionTimer
        {
            get { return this.lDualKeyMacroFunctionsTimer; }
        }

        /// <summary>
        /// Gets the dual key macro functions rcp.
        /// </summary>
        public List<DataStore> DualKeyMacroFunctionsRCP
        {
            get { return lDualKeyMacroFunctionsRCP; }
        }

        /// <summary>
        /// Gets the temperature units.
        /// </summary>
        public List<DataStore> TemperatureUnits
        {
            get { return lTemperatureUnits; }
        }

        public List<DataStore> LabelTypes
        {
            get { return lLabelTypes; }
        }

        public List<DataStore> LabelTypesScenes
        {
            get { return lLabelTypesScene; }
        }

        /// <summary>
        /// Gets the function status types.
        /// </summary>
        public List<DataStore> FunctionStatusTypes
        {
            get { return lFunctionStatusTypes; }
        }


        /// <summary>
        /// Gets the function status types time.
        /// </summary>
        public List<DataStore> FunctionStatusTypesTime
        {
            get { return this.lFunctionStatusTypesTimer; }
        }

        /// <summary>
        /// Gets the function status types shutter.
        /// </summary>
        public List<DataStore> FunctionStatusTypesShutter
        {
            get { return this.lFunctionStatusTypesShutter; }
        }

        /// <summary>
        /// Gets the function status types mra.
        /// </summary>
        public List<DataStore> FunctionStatusTypesMRA
        {
            get { return this.lFunctionStatusTypesMRA; }
        }

        /// <summary>
        /// Gets the function status types scenes.
        /// </summary>
        public List<DataStore> FunctionStatusTypesScenes
        {
            get { return this.lFunctionStatusTypesScenes; }
        }

        /// <summary>
        /// Gets the function status types rcp.
        /// </summary>
        public List<DataStore> FunctionStatusTypesRCP
        {
            get { return this.lFunctionStatusTypesRCP; }
        }

        /// <summary>
        /// Gets the zero to 255.
        /// </summary>
        public List<DataStore> ZeroTo255 { get; set; }

        /// <summary>
        /// Gets the nightlight colour variants.
        /// </summary>
        public List<DataStore> NightlightColourVariants
        {
            get { return this.lNightlightColourVariants; }
        }

        /// <summary>
        /// Gets the timeout page.
        /// </summary>
        public List<DataStore> TimeoutPage
        {
            get { return lTimeoutPage; }
        }

        public List<DataStore> DefaultPage
        {
            get { return lDefaultPage; }
        }

        public List<DataStore> NavigationWidgetOptions
        {
            get { return lNavigationWidgetOptions; }
        }

        public List<DataStore> NavigationTempApplications
        {
            get { return lNavigationTempApplications; }
        }

        /// <summary>
        /// The create span value list.
        /// </summary>
        /// <param name="iStart">
        /// The i start.
        /// </param>
        /// <param name="increment">
        /// The increment.
        /// </param>
        /// <param name="iMax">
        /// The i max.
        /// </param>
        /// <param name="strSuffix">
        /// The str suffix.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public List<DataStore> CreateSpanValueList(int iStart, int increment, int iMax, string strSuffix)
        {
            // Adds one entry per step i from iStart to iMax - 1. The caption shows i * increment
            // with the suffix, but the stored value is i itself, so a selected value is a step
            // count, not the displayed quantity.
            var lDataStore = new List<DataStore>();
            // The loop starts at 0 and skips steps below iStart instead of starting there. If iMax
            // is not above iStart, the result is empty.
            for (var i = 0; i < iMax; i++)
            {
                if (i >= iStart)
                {
                    // Makes the suffix singular only when the shown amount is exactly 1 and the
                    // suffix ends in s (ignoring case), by dropping its last character. For
                    // example, step 1 with increment 1 and "seconds" gives "1 second". strSuffix
                    // is dereferenced only when the product is 1, so a null suffix throws only in
                    // that case.
                    if (i * increment == 1 && strSuffix.ToLower().EndsWith("s"))
                        lDataStore.Add(new DataStore((i * increment).ToString() + " " + strSuffix.Substring(0, strSuffix.Length - 1), i));
                    else
                        lDataStore.Add(new DataStore((i * increment).ToString() + " " + strSuffix, i));
                }
            }
            
            return lDataStore;
        }
    }

    /// <summary>
    /// Stores a pair of progress counters, Progress and UpToProgress, and reports every real change
    /// of either one to the ProgressUpdated callback.
    /// </summary>
    public class LoadSaveProgressReport
    {
        #region Delegates

        /// <summary>
        /// Receives the current Progress first and the current UpToProgress second, whichever of
        /// the two changed.
        /// </summary>
        public delegate void ProgressUpdatedDel(int progress, int upprogresss);

        #endregion

        #region Fields

        /// <summary>
        /// A public delegate field rather than an event, so assigning with = replaces any earlier
        /// handler. While it is null, changes are stored without notification.
        /// </summary>
        public ProgressUpdatedDel ProgressUpdated;

        private int _progress;

        private int _upToProgress;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Defaults Gain to 1 and Offset to 0. Both constructors set OnlyStepOne to true.
        /// </summary>
        public LoadSaveProgressReport()
        {
            this.Gain = 1;
            this.Offset = 0;
            this.OnlyStepOne = true;
        }

        public LoadSaveProgressReport(float gain, int offset)
        {
            this.Gain = gain;
            this.Offset = offset;
            this.OnlyStepOne = true;
        }

        #endregion

        #region Public Properties

        public int Progress
        {
            get
            {
                return this._progress;
            }

            set
            {
                // Assigning the current value returns early, so repeated identical updates raise
                // no callback.
                if (value == this._progress)
                {
                    return;
                }

                this._progress = value;
                // Passes the new value together with the unchanged UpToProgress. Setting both
                // properties one after the other fires the callback twice. For example, with
                // UpToProgress 0, setting Progress to 5 calls back (5, 0), and then setting
                // UpToProgress to 10 calls back (5, 10).
                if (this.ProgressUpdated != null)
                {
                    this.ProgressUpdated(value, this.UpToProgress);
                }
            }
        }

        public int UpToProgress
        {
            get
            {
                return this._upToProgress;
            }

            set
            {
                // Uses the same no-change guard as Progress, so only a different value triggers a
                // callback.
                if (this._upToProgress == value)
                {
                    return;
                }

                this._upToProgress = value;
                if (this.ProgressUpdated != null)
                {
                    this.ProgressUpdated(this.Progress, value);
                }
            }
        }

        public float Gain { get; set; }

        public int Offset { get; set; }

        public bool OnlyStepOne { get; set; }

        #endregion Public Properties
    }
    /// <summary>
    /// The pp data mapper.
    /// </summary>
    public class PPDataMapper
    {
        /// <summary>
        /// The _programming parameter.
        /// </summary>
        private readonly PPAttribute _programmingParameter;

        /// <summary>
        /// The _base unit.
        /// </summary>
        private CBusLogicModel.Units.CBusBaseUnit _baseUnit;

        /// <summary>
        /// Initializes a new instance of the <see cref="PPDataMapper"/> class.
        /// </summary>
        /// <param name="baseUnit">
        /// The base unit.
        /// </param>
        /// <param name="programmingParameterName">
        /// The programming parameter name.
        /// </param>
        /// <param name="listValueSouce"></param>
        public PPDataMapper(CBusLogicModel.Units.CBusBaseUnit baseUnit, string programmingParameterName, BindingListCBusObject<DataStore> listValueSouce)
        {
            // Resolves the parameter by name once. Because the field is readonly, the mapper stays
            // bound to that attribute object. If the lookup returns null, this line still
            // succeeds, and the failure appears as a NullReferenceException on the first value
            // access.
            this._programmingParameter = baseUnit.GetPPAttribute(programmingParameterName);

            this._baseUnit = baseUnit; 
        }

        /// <summary>
        /// Gets or sets the programming paramter value int.
        /// </summary>
        public int ProgrammingParamterValueInt
        {
            get
            {
                // Reads through to the attribute on every access, with no cached copy, so changes
                // made elsewhere to the same attribute are seen immediately.
                return this._programmingParameter.ValueAsInt;
            }

            set
            {
                // Writes go straight to the same attribute. Any conversion or range handling
                // depends on PPAttribute.ValueAsInt.
                this._programmingParameter.ValueAsInt = value;
            }
        }

        /// <summary>
        /// Gets or sets the programming paramter value string.
        /// </summary>
        public string ProgrammingParamterValueString
        {
            get
            {
                return _programmingParameter.Value;
            }

            set
            {
                // This is the string counterpart of ProgrammingParamterValueInt and forwards to
                // the same attribute's Value, so both properties act on one shared PPAttribute.
                this._programmingParameter.Value = value;
            }
        }
    }
}
