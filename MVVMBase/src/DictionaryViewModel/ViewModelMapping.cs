using System;
using System.Linq;
using CBusLogicModel.Units;

namespace MVVMBase.DictionaryViewModel
{
    /// <summary>
    /// A set of rules for how a ViewModel can be loaded from a CBusModel unit
    /// </summary>
    public class ViewModelMapping : IViewModelMapping
    {
        /// <summary>
        /// Delegate that is specified to set-up the backend ViewModel
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="unit"></param>
        public delegate void VMInitializer(ViewModelBase vm, CBusBaseModel unit);
        /// <summary>
        /// Delegate that is specified to contain logic to setup a unit by dictionary entry.  vmKey specifies which entry of the dictionary to act on.
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="unit"></param>
        /// <param name="vmKey"></param>
        public delegate void ViewMapper(NotifyingDictionary dictionary, CBusBaseModel unit, String vmKey);

        /// <summary>
        /// Either mapper may be any delegate; both are invoked without a null check, so passing
        /// null fails only when that direction is mapped.
        /// </summary>
        public ViewModelMapping(ViewMapper fromModelMapper, ViewMapper toModelMapper, String vmKey)
        {
            _fromModelMapper = fromModelMapper;
            _toModelMapper = toModelMapper;
            VMKey = vmKey;
            // VM stays null until MapFromModel has run once.
            VM = null;

        }

        /// <summary>
        /// Map from a unit using the mapping specification set for this specific vm key
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="unit"></param>
        public void MapFromModel(NotifyingDictionary dictionary, CBusBaseModel unit)
        {            
            // The mapper must leave an entry under VMKey, otherwise the lookup below throws.
            _fromModelMapper(dictionary, unit, VMKey);
            // Caches whatever the entry holds; a value that is not a ViewModelBase leaves VM null
            // rather than throwing.
            VM = (dictionary[VMKey] as NotifyingObject).Value as ViewModelBase;            
        }

        /// <summary>
        /// Map a unit back from a vm in the dictionary using the mapping specification set for the specific vm key
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="unit"></param>
        public void MapToModel(NotifyingDictionary dictionary, CBusBaseModel unit)
        {
            // VM is not refreshed here, so it keeps pointing at the object captured by the last
            // MapFromModel.
            _toModelMapper(dictionary, unit, VMKey);
        }


       
        /// <summary>
        /// See IViewModelMapping
        /// </summary>
        public String VMKey { get; set; }
        /// <summary>
        /// See IViewModelMapping
        /// </summary>
        public ViewModelBase VM { get; set; }

        private readonly ViewMapper _fromModelMapper;
        private readonly ViewMapper _toModelMapper;
    }

   
}
