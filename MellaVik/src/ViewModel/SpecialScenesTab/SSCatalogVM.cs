/*
 * Supplies the combo list of special scenes, pairing each SpecialScene value with its display
 * label.
 */
using System.Collections.Generic;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.SpecialScenesTab
{
    public class SSCatalogVM : EnumBasicComboVM<SpecialScene>
    {
        public SSCatalogVM()
        {
            ItemNameMAP = new Dictionary<SpecialScene, string>()
            {
                {SpecialScene.Aux1, "Panic/Dry Contact1 (aux1)"},
                {SpecialScene.Aux2, "Panic/Dry Contact2 (aux2)"},
                {SpecialScene.Aux3, "Panic/Dry Contact3 (aux3)"},
                {SpecialScene.Aux4, "Panic/Dry Contact4 (aux4)"},
                {SpecialScene.CBusLoss, "C-Bus Loss"},
                {SpecialScene.HalogenClean, "Halogen Clean"}
            };

            // The name map is filled before RefreshDataList is called, so it is already in place
            // when the list is built.
            RefreshDataList();
        }
    }

}
