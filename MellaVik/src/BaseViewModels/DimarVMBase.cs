/*
 * Exposes a help identifier for view models, looked up in the shared configuration by the runtime
 * class name, or 0 when no configuration is set.
 */
#region using

using MellaVik.Mapping;

#endregion using

namespace MellaVik.BaseViewModels
{
    public class DimarVMBase : MVVMBase.ViewModelBase, HydraCommon.IHelpId
    {
        public int HelpId
        {
            get
            {
                if (Conf == null)
                {
                    return 0;
                }
                return Conf.GetHelpID(GetType().Name);
            }
        }

        public PelreNexConf Conf { get; set; }
    }
}
