using System;
using System.Collections.Generic;
using System.Linq;

namespace MVVMBase.DictionaryViewModel
{
    public class DictionaryViewModelUtilities
    {
        /// <summary>
        /// Delegate that specifies custom mapper loaders
        /// </summary>
        /// <param name="vmName"></param>
        /// <returns></returns>
        public delegate ViewModelMapping CustomMapperLoader(String vmName);

        /// <summary>
        /// Load mappings from an arbitrary dictionary of key-value pairs of custom mapper loaders
        /// </summary>
        /// <param name="customMapperLoaders"></param>
        /// <returns></returns>
        public static List<IViewModelMapping> LoadMappings(Dictionary<String, CustomMapperLoader> customMapperLoaders = null)
        {
            // Every call returns a new list, even when there is nothing to load.
            var resultset = new List<IViewModelMapping>();
            // A null argument yields an empty list, not null.
            if (customMapperLoaders == null) { return resultset; }
            foreach(var kvp in customMapperLoaders)
            {
                // Each loader gets its own dictionary key as the view model name; a loader
                // returning null adds a null entry that fails later when mapped.
                resultset.Add(kvp.Value(kvp.Key));
            }

            return resultset;
        }


    }
}
