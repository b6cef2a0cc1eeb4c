namespace CBusLogicModel.Units.EDLT.Utilities
{
    /// <summary>
    /// The source of truth for widget types.
    /// DO NOT UPDATE THESE VALUES!
    ///     Cbus Engineer stores Decimal value for Widget Types. Changing these values would break OIDs in projects which have already been delivered
    ///     Lighting Designer stores Hex (converted to Decimal) value for Widget Types. Changing these values would result in a mismatch between the widget and widget view
    ///     Schematic Visualizer stores Decimal value for Widget Types. Changing these values would result in a mismatch between the Schematic and CBus Project
    ///     Telepace stores Decimal value for Widget Types.
    /// </summary>
    public static class WidgetTypes
    {
        #region Widget Types

        /// <summary>
        /// These values are persisted in delivered projects and in other tools, so existing codes
        /// must never be renumbered.
        /// </summary>
        public const int Blank = 0x00;

        /// <summary>
        /// Navigation widget code; a stored value, so it must not change.
        /// </summary>
        public const int Navigation = 0x01;

        /// <summary>
        /// Lighting widget code; a stored value, so it must not change.
        /// </summary>
        public const int Lighting = 0x02;

        /// <summary>
        /// Shutter widget code; a stored value, so it must not change.
        /// </summary>
        public const int Shutter = 0x03;

        /// <summary>
        /// Fan controller widget code; a stored value, so it must not change.
        /// </summary>
        public const int FanController = 0x04;

        /// <summary>
        /// Timer widget code; a stored value, so it must not change.
        /// </summary>
        public const int Timer = 0x05;

        /// <summary>
        /// Scene widget code; a stored value, so it must not change.
        /// </summary>
        public const int Scene = 0x06;

        //these three types are Audio Zone Mapping related-------------
        public const int MRAZoneControl = 0x07;  // for Zone Control

        /// <summary>
        /// Part of the audio zone trio, together with 0x07 and 0x09.
        /// </summary>
        public const int MRASourceSelect = 0x08;   // for Source Select

        /// <summary>
        /// Last of the audio zone trio.
        /// </summary>
        public const int MRASourceControl = 0x09;  // for Source Control

        //-------------

        public const int TimeDate = 0x0A;

        /// <summary>
        /// Stored as hex 0x0B, which is decimal 11 in tools that keep the decimal form.
        /// </summary>
        public const int TimeDate2Slice = 0x0B;

        /// <summary>
        /// Measurement widget code; a stored value, so it must not change.
        /// </summary>
        public const int Measurement = 0x0C;

        /// <summary>
        /// HVAC temperature display widget code; a stored value, so it must not change.
        /// </summary>
        public const int HVACTempDisplay = 0x0D;

        /// <summary>
        /// Enable widget code; a stored value, so it must not change.
        /// </summary>
        public const int Enable = 0x0E;

        /// <summary>
        /// Room courtesy widget code; a stored value, so it must not change.
        /// </summary>
        public const int RoomCourtesy = 0x0F;

        /// <summary>
        /// Highest kind so far, 0x10 or decimal 16; a new kind should take a new code, not reuse an
        /// existing one.
        /// </summary>
        public const int MultiLevel = 0x10;

        /// <summary>
        /// Set apart at 0xFF, decimal 255, away from the sequential codes, so new kinds can be
        /// added below it.
        /// </summary>
        public const int Unused = 0xFF;
        #endregion
    }
}
