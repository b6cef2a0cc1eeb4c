/*
 * Maps macro function codes to MacroFunction entries, each built from four micro functions taken
 * from MicroFunctions. The codes are plain int constants. MacroFunctions pairs each code with its
 * entry in a list rather than a dictionary, so lookups must scan it and nothing rejects a repeated
 * code. The inline comments name the four constructor slots OnkeyCh1, OnkeyCh2, ChannelControl1
 * and ChannelControl2, in that order. A code with no pair in the list finds no entry here.
 */
using System.Collections.Generic;

namespace CBusLogicModel.Units.EDLT.Utilities
{
    /// <summary>
    /// All members are static, so MacroFunctions is one list shared by every caller, and since it
    /// is a public mutable field any of them can change it at run time.
    /// </summary>
    public static class MacroFunctionTypes
    {
        /// <summary>
        /// Codes 0 to 7 have no pair in MacroFunctions, so scanning the table for any of them finds
        /// nothing.
        /// </summary>
        public const int Custom0 = 0;
        public const int Custom1 = 1;
        public const int Custom2 = 2;
        public const int Custom3 = 3;
        public const int Custom4 = 4;
        public const int Custom5 = 5;
        public const int Custom6 = 6;
        public const int Custom7 = 7;
        /// <summary>
        /// Preset is the lowest code with a table entry; its first slot is Toggle and the other
        /// three are Idle.
        /// </summary>
        public const int Preset = 8;
        /// <summary>
        /// On and Off use only the first slot, with OnKey and OffKey respectively.
        /// </summary>
        public const int On = 9;
        public const int Off = 10;
        /// <summary>
        /// Codes 11 and 12 differ only in ChannelControl1, DownKey against UpKey; both toggle on
        /// OnkeyCh2 and end the ramp on ChannelControl2.
        /// </summary>
        public const int ToggleDimmerDown = 11;
        public const int ToggleDimmerUp = 12;
        /// <summary>
        /// Here Up is 13 and Down is 14, the reverse of the order used for 11 and 12, and in
        /// MacroFunctions the Down entry is listed first; both use MemTog2 on OnkeyCh2 in place of
        /// Toggle.
        /// </summary>
        public const int MemmoryToggleDimmerUp = 13;
        public const int MemmoryToggleDimmerDown = 14;
        /// <summary>
        /// Codes 15 and 16 use OffKey or OnKey on OnkeyCh2, then ramp with DownKey or UpKey on
        /// ChannelControl1 and end with EndRamp on ChannelControl2.
        /// </summary>
        public const int DimmerDown = 15;
        public const int DimmerUp = 16;
        /// <summary>
        /// Codes 17 and 18 put the ramp key on OnkeyCh1 and EndRamp on both OnkeyCh2 and
        /// ChannelControl2, leaving ChannelControl1 Idle.
        /// </summary>
        public const int Down = 17;
        public const int Up = 18;
        /// <summary>
        /// Codes 19 and 20 use RampOff or RampRcl1 on OnkeyCh2, with the same DownKey or UpKey and
        /// EndRamp as codes 15 and 16.
        /// </summary>
        public const int SoftDown = 19;
        public const int SoftUp = 20;
        /// <summary>
        /// The two nudge codes set only OnkeyCh2; the other three slots are Idle.
        /// </summary>
        public const int NudgeDown = 21;
        public const int NudgeUp = 22;
        /// <summary>
        /// Preset1 and Preset2 have identical table entries: Ramp1 on OnkeyCh2 and Idle in the
        /// other slots.
        /// </summary>
        public const int Preset1 = 23;
        public const int Preset2 = 24;
        /// <summary>
        /// BellPress puts OnKey on OnkeyCh1 and OffKey on both ChannelControl slots.
        /// </summary>
        public const int BellPress = 25;
        /// <summary>
        /// SceneOff and SceneSet use only OnkeyCh1, with the micro function of the same name.
        /// </summary>
        public const int SceneOff = 26;
        public const int SceneSet = 27;
        /// <summary>
        /// Codes 28 and 29 pair SceneOff or SceneSet on OnkeyCh2 with SceneDown or SceneUp on
        /// ChannelControl1 and SceneStop on ChannelControl2.
        /// </summary>
        public const int SceneOffDown = 28;
        public const int SceneOnUp = 29;
        /// <summary>
        /// Codes 30 to 33 put the cycle or nudge step on OnkeyCh2 and SceneSet on ChannelControl1,
        /// leaving ChannelControl2 Idle.
        /// </summary>
        public const int SceneCycleDown = 30;
        public const int SceneCycleUp = 31;
        public const int SceneOffNudgeDown = 32;
        public const int SceneOnNudgeUp = 33;
        /// <summary>
        /// Both timer codes use Retrig on OnkeyCh2 and ChannelControl2; RetrigTimer adds OnKey and
        /// OffKey in the other two slots, while ToggleTimer adds only Toggle on OnkeyCh1.
        /// </summary>
        public const int RetrigTimer = 34;
        public const int ToggleTimer = 35;

        /// <summary>
        /// 255, the largest byte value, has its own entry of four Idle slots rather than being left
        /// out of the table.
        /// </summary>
        public const int Unused = 255;

        /// <summary>
        /// Entries follow code order from 8 to 35, except that 14 comes before 13, and end with
        /// 255. Because this is a list of pairs, a caller looking up a code must compare each Key
        /// and cannot index by it. Each MacroFunction receives its four micro functions in the slot
        /// order noted beside them.
        /// </summary>
        public static List<KeyValuePair<int, MacroFunction>> MacroFunctions = new List<KeyValuePair<int, MacroFunction>>()
        {
            new KeyValuePair<int, MacroFunction>(Preset, 
                new MacroFunction(
                    MicroFunctions.Toggle,
                    MicroFunctions.Idle,
                    MicroFunctions.Idle,
                    MicroFunctions.Idle)),        

            new KeyValuePair<int, MacroFunction>(On, 
                new MacroFunction(
                    MicroFunctions.OnKey,
                    MicroFunctions.Idle,
                    MicroFunctions.Idle,
                    MicroFunctions.Idle)),        

            new KeyValuePair<int, MacroFunction>(Off, 
                new MacroFunction(
                    MicroFunctions.OffKey,
                    MicroFunctions.Idle,
                    MicroFunctions.Idle,
                    MicroFunctions.Idle)),        

            new KeyValuePair<int, MacroFunction>(ToggleDimmerDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.Toggle,      // OnkeyCh2
                    MicroFunctions.DownKey,     // ChannelControl1
                    MicroFunctions.EndRamp)),   // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(ToggleDimmerUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.Toggle,      // OnkeyCh2
                    MicroFunctions.UpKey,       // ChannelControl1
                    MicroFunctions.EndRamp)),    // ChannelControl2

            new KeyValuePair<int, MacroFunction>(MemmoryToggleDimmerDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.MemTog2,      // OnkeyCh2
                    MicroFunctions.DownKey,     // ChannelControl1
                    MicroFunctions.EndRamp)),   // ChannelControl2

            new KeyValuePair<int, MacroFunction>(MemmoryToggleDimmerUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.MemTog2,      // OnkeyCh2
                    MicroFunctions.UpKey,       // ChannelControl1
                    MicroFunctions.EndRamp)),    // ChannelControl2

            new KeyValuePair<int, MacroFunction>(DimmerDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.OffKey,      // OnkeyCh2
                    MicroFunctions.DownKey,     // ChannelControl1
                    MicroFunctions.EndRamp)),   // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(DimmerUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.OnKey,       // OnkeyCh2
                    MicroFunctions.UpKey,       // ChannelControl1
                    MicroFunctions.EndRamp)),    // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(Down, 
                new MacroFunction(
                    MicroFunctions.DownKey,     // OnkeyCh1
                    MicroFunctions.EndRamp,     // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.EndRamp)),    // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(Up, 
                new MacroFunction(
                    MicroFunctions.UpKey,       // OnkeyCh1
                    MicroFunctions.EndRamp,     // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.EndRamp)),    // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SoftDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.RampOff,     // OnkeyCh2
                    MicroFunctions.DownKey,     // ChannelControl1
                    MicroFunctions.EndRamp)),   // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SoftUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.RampRcl1,    // OnkeyCh2
                    MicroFunctions.UpKey,       // ChannelControl1
                    MicroFunctions.EndRamp)),   // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(NudgeDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.NudgeDown,   // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),       // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(NudgeUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.NudgeUp,     // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),       // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(Preset1, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.Ramp1,       // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(Preset2, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.Ramp1,       // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),       // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(BellPress, 
                new MacroFunction(
                    MicroFunctions.OnKey,       // OnkeyCh1
                    MicroFunctions.Idle,        // OnkeyCh2
                    MicroFunctions.OffKey,      // ChannelControl1
                    MicroFunctions.OffKey)),     // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneOff, 
                new MacroFunction(
                    MicroFunctions.SceneOff,    // OnkeyCh1
                    MicroFunctions.Idle,        // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneSet, 
                new MacroFunction(
                    MicroFunctions.SceneSet,    // OnkeyCh1
                    MicroFunctions.Idle,        // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneOffDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.SceneOff,    // OnkeyCh2
                    MicroFunctions.SceneDown,   // ChannelControl1
                    MicroFunctions.SceneStop)), // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneOnUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.SceneSet,    // OnkeyCh2
                    MicroFunctions.SceneUp,     // ChannelControl1
                    MicroFunctions.SceneStop)), // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneCycleDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.SceneCycleDown, // OnkeyCh2
                    MicroFunctions.SceneSet,    // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneCycleUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.SceneCycleUp, // OnkeyCh2
                    MicroFunctions.SceneSet,    // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneOffNudgeDown, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.SceneNudgeDown, // OnkeyCh2
                    MicroFunctions.SceneSet,    // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(SceneOnNudgeUp, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.SceneNudgeUp, // OnkeyCh2
                    MicroFunctions.SceneSet,    // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(RetrigTimer, 
                new MacroFunction(
                    MicroFunctions.OnKey,       // OnkeyCh1
                    MicroFunctions.Retrig,      // OnkeyCh2
                    MicroFunctions.OffKey,      // ChannelControl1
                    MicroFunctions.Retrig)),     // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(ToggleTimer, 
                new MacroFunction(
                    MicroFunctions.Toggle,      // OnkeyCh1
                    MicroFunctions.Retrig,      // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Retrig)),     // ChannelControl2
        
            new KeyValuePair<int, MacroFunction>(Unused, 
                new MacroFunction(
                    MicroFunctions.Idle,        // OnkeyCh1
                    MicroFunctions.Idle,        // OnkeyCh2
                    MicroFunctions.Idle,        // ChannelControl1
                    MicroFunctions.Idle)),      // ChannelControl2
        };
    }
}
