using MVVMBase.Mapping;

namespace MultiSensorPage
{
    /// <summary>
    /// One shared instance of the unit constants, reached through GetInstance.
    /// </summary>
    public class MultiSensorConst : UnitConst
    {
        private static readonly MultiSensorConst Instance = new MultiSensorConst();

        /// <summary>
        /// Max Number of Banks supported by UI
        /// </summary>
        public const int MaxNumberOfBanks = 8;

        public static MultiSensorConst GetInstance()
        {
            return Instance;
        }
    }
}
