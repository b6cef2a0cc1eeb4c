/*
 * Named integer constants for CBus application addresses: lighting, trigger control, enable
 * control, telephone, heating and air conditioning.
 */
namespace CBusLogicModel.Utilities
{
    public class CBusApplicationConstants
    {
        public const int LightingAddress = 0x38;

        public const int TriggerControllAddress = 0xCA;
        public const int EnableControllAddress = 0xCB;

        public const int Telephone = 0xE0;
        public const int Heating = 0x88;
        public const int AirConditioning = 0xAC;
    }
}
