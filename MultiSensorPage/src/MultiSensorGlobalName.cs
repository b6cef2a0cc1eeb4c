/*
 * Provides one shared MultiSensorGlobalName instance through GetInstance; it adds nothing to
 * GlobalName.
 */
using MVVMBase.Mapping;

namespace MultiSensorPage
{
    public class MultiSensorGlobalName : GlobalName
    {
        private static readonly MultiSensorGlobalName Instance = new MultiSensorGlobalName();
        public static MultiSensorGlobalName GetInstance()
        {
            return Instance;
        }

    }
}
