using System;
using System.Linq;
using CBusLogicModel.Units;

namespace MVVMBase.DictionaryViewModel
{   
    /// <summary>
    /// Represents the ability to map to and to the NotifyingDictionary from a CBusModel unit
    /// </summary>
    public interface IViewModelMapping
    {
        /// <summary>
        /// Map the state in a unit to the NotifyingDictionary
        /// </summary>
        /// <param name="view"></param>
        /// <param name="unit"></param>
        void MapFromModel(NotifyingDictionary dictionary, CBusBaseModel unit);
        /// <summary>
        /// Map back the state in the NotifyingDictionary to the unit, with any post-processing fix-ups that are
        /// necessary for the ui to act properly
        /// </summary>
        /// <param name="view"></param>
        /// <param name="unit"></param>
        void MapToModel(NotifyingDictionary dictionary, CBusBaseModel unit);



        /// <summary>
        /// The key into the dictionary that represents the specified unit.
        /// </summary>
        String VMKey { get; }
        
    }
}
