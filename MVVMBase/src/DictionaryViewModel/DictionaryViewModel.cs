using System;
using System.Collections.Generic;
using System.Linq;
using CBusLogicModel.Units;

namespace MVVMBase.DictionaryViewModel
{
    /// <summary>
    /// Represnets the act of mapping from and to Model <--> ViewModel <--> View efficiently and efficiently    
    /// </summary>
    public class DictionaryViewModel : ViewModelBase
    {
       
        /// <summary>
        /// The list is held by reference, so later changes by the caller alter what gets mapped.
        /// </summary>
        private readonly List<IViewModelMapping> _mappingSpecs;
        /// <summary>
        /// One dictionary is shared by every mapping, so each mapping can read entries written by
        /// mappings run before it.
        /// </summary>
        private readonly NotifyingDictionary _dictionary = new NotifyingDictionary();

        public NotifyingDictionary Dictionary { get { return _dictionary; } }


        public DictionaryViewModel(List<IViewModelMapping> mappingSpecs)
        {
            _mappingSpecs = mappingSpecs;
        }

        /// <summary>
        /// Map from an underlying unit (whether network or application) into the expanded synthetic model 
        /// which blurs the lines between UI and model such that most things can be directly bound and efficiently updated
        /// without callbacks or other user-interface side effects           
        /// </summary>
        /// <param name="unit"></param>
        public void MapFromModel(CBusBaseModel unit)
        {
            // Mappings run in list order; a mapping that reads another key sees it only if that
            // key's mapping comes earlier.
            _mappingSpecs.ForEach((ms) => { ms.MapFromModel(_dictionary, unit); });
        }

        /// <summary>
        /// From the expanded UI dictionary, map back to underlying model.  This includes callbacks for updating UI display traits 
        /// that will be visually updated automatically by binding model.
        /// </summary>
        /// <param name="unit"></param>
        public void MapToModel(CBusBaseModel unit)
        {
            // The same order applies going back, so a later mapping can overwrite unit state set
            // by an earlier one.
            _mappingSpecs.ForEach((ms) => { ms.MapToModel(_dictionary,unit); });
        }


        /// <summary>
        /// Map from the model object to a specific entry in the dictionary.
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="vmKey"></param>
        public void MapFromModel(CBusBaseModel unit, String vmKey)
        {
            // Every mapping with this key runs, in list order; an unknown key does nothing.
            _mappingSpecs.Where(ms => ms.VMKey == vmKey).ToList().ForEach((ms) => { ms.MapFromModel(_dictionary, unit); });            
        }
        /// <summary>
        /// Map back from the expanded UI dictionary,  adding any fixups that will automatically trigger updating 
        /// the UI without direct manipulation where necessary.  This will handle this particular entry of the dictionary and any 
        /// necessary fixups within that context only
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="vmKey"></param>
        public void MapToModel(CBusBaseModel unit, String vmKey)
            {
            // Key match is ordinal string equality, so case must match exactly.
            _mappingSpecs.Where(ms => ms.VMKey == vmKey).ToList().ForEach((ms) => { ms.MapToModel(_dictionary, unit); });            
            }
    }
}
