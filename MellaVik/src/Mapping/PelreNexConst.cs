/*
 * Exposes one shared PelreNexConst instance; GetInstance hides the inherited accessor, so call it
 * through this class.
 */
namespace MellaVik.Mapping
{
    using MVVMBase.Mapping;
    using MVVMBase.DictionaryViewModel;
    
    public class PelreNexConst : UnitConst
    {

        public static new PelreNexConst GetInstance()
        {
            return Instance;
        }

        private static readonly PelreNexConst Instance = new PelreNexConst();
    }
}
