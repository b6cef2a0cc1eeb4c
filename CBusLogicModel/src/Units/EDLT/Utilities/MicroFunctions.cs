/*
 * Defines the kinds of value a key macro can need, and for each micro function the list of those
 * values it uses; an empty list means the function takes no input. MacroFunction holds four lists
 * of the same element type, one for each press phase, and HasInputvalue on it reports whether any
 * of the four contains a given value.
 */
using System.Collections.Generic;

namespace CBusLogicModel.Units.EDLT.Utilities
{
    #region MicroFunctions
    /// <summary>
    ///  These are all the values that a Macro has so that i
    /// can be validated by them
    /// </summary>
    public static class MicroFunctions
    {
        /// <summary>
        /// Members are numbered 0 to 7 explicitly, so their numbers stay fixed even if members are
        /// reordered.
        /// </summary>
        public enum InputValues
        {
            Offset = 0,
            RampRate = 1,
            TimerValue = 2,
            ExpiryLevel = 3,
            TargetLevel1 = 4,
            TargetLevel2 = 5,
            SceneNumber = 6,
            SceneNumberCycleList = 7,
        }

        /// <summary>
        /// Each list is a public static field that is not readonly, so every reader shares the same
        /// instance and sees any change made to it.
        /// </summary>
        public static List<InputValues> Idle = new List<InputValues>() { };
        public static List<InputValues> OnKey = new List<InputValues>() { };
        public static List<InputValues> OffKey = new List<InputValues>() { };
        public static List<InputValues> Toggle = new List<InputValues>() { };
        public static List<InputValues> UpKey = new List<InputValues>() { InputValues.RampRate };
        public static List<InputValues> DownKey = new List<InputValues>() { InputValues.RampRate };
        public static List<InputValues> DownCycle = new List<InputValues>() { };
        public static List<InputValues> EndRamp = new List<InputValues>() { };
        public static List<InputValues> RampOff = new List<InputValues>() { InputValues.RampRate };
        public static List<InputValues> RampRcl1 = new List<InputValues>() { InputValues.RampRate };
        public static List<InputValues> Recall1 = new List<InputValues>() { InputValues.RampRate };
        public static List<InputValues> Recall2 = new List<InputValues>() { InputValues.RampRate };
        public static List<InputValues> MemTog2 = new List<InputValues>() { };
        public static List<InputValues> Store1 = new List<InputValues>() { };
        /// <summary>
        /// Start and Retrig both need a timer value and an expiry level; TimerData has properties
        /// with those names.
        /// </summary>
        public static List<InputValues> Start = new List<InputValues>() { InputValues.TimerValue, InputValues.ExpiryLevel };
        public static List<InputValues> Retrig = new List<InputValues>() { InputValues.TimerValue, InputValues.ExpiryLevel };
        /// <summary>
        /// Among the lists here, only Ramp1 uses TargetLevel1 and only Ramp2 uses TargetLevel2.
        /// </summary>
        public static List<InputValues> Ramp1 = new List<InputValues>() { InputValues.RampRate, InputValues.TargetLevel1 };
        public static List<InputValues> Ramp2 = new List<InputValues>() { InputValues.RampRate, InputValues.TargetLevel2 };
        public static List<InputValues> NudgeUp = new List<InputValues>() { InputValues.Offset };
        public static List<InputValues> NudgeDown = new List<InputValues>() { InputValues.Offset };
        /// <summary>
        /// Every scene function needs a scene number except the two cycle functions, which need
        /// SceneNumberCycleList instead; SceneUp and SceneDown add a ramp rate, and the two scene
        /// nudges add an offset.
        /// </summary>
        public static List<InputValues> SceneSet = new List<InputValues>() { InputValues.SceneNumber };
        public static List<InputValues> SceneOff = new List<InputValues>() { InputValues.SceneNumber };
        public static List<InputValues> SceneUp = new List<InputValues>() { InputValues.SceneNumber, InputValues.RampRate };
        public static List<InputValues> SceneDown = new List<InputValues>() { InputValues.SceneNumber, InputValues.RampRate };
        public static List<InputValues> SceneStop = new List<InputValues>() { InputValues.SceneNumber };
        public static List<InputValues> SceneCycleUp = new List<InputValues>() { InputValues.SceneNumberCycleList };
        public static List<InputValues> SceneCycleDown = new List<InputValues>() { InputValues.SceneNumberCycleList };
        public static List<InputValues> SceneNudgeUp = new List<InputValues>() { InputValues.SceneNumber, InputValues.Offset };
        public static List<InputValues> SceneNudgeDown = new List<InputValues>() { InputValues.SceneNumber, InputValues.Offset };
    }

    #endregion


}
