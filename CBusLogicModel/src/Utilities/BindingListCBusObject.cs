/*
 * Keeps a bindable list of DataStore entries in step with a list property of a CBus object,
 * filtering it and rebuilding it whenever something it depends on changes. One pair of
 * constructors reads from a fixed object. The other two pick the object from a parent's list,
 * using a PPAttribute value as the selector, which a controller attribute can override.
 * Property-change handlers rerun PopulateListBaseObject and then PopulateList. PopulateList reads
 * the named IList by reflection and drops 255. It keeps values in range or in the include list,
 * removes values held by excluded attributes, and can prepend a named 255 entry.
 */
using SharpLogger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections;

using CBusLogicModel.CBusObjects.BaseObjects;

namespace CBusLogicModel.Utilities
{
    public class BindingListCBusObject<TDataStore> : BindingList<TDataStore> where TDataStore : DataStore
    {
        /// <summary>
        /// Name of the property on the parent object whose IList holds the candidate objects for
        /// ListBaseObject.
        /// </summary>
        readonly string _parentListPropertyName;
        /// <summary>
        /// Name of the IList property read from ListBaseObject; a PropertyChanged with this name is
        /// also what triggers a rebuild.
        /// </summary>
        public readonly string _listPropertyName;

        readonly CBusBaseObject _cBusParentObject;

        /// <summary>
        /// Object whose list supplies the entries; set once by the single constructors, reselected
        /// by PopulateListBaseObject otherwise.
        /// </summary>
        public CBusBaseObject ListBaseObject;

        /// <summary>
        /// When the controller attribute's value equals this, _controllerValue replaces the parent
        /// attribute's value as the selector.
        /// </summary>
        private readonly int _controllerCheckValue;

        readonly PPAttribute _controllerPPAttribute;
        readonly int _controllerValue;

        /// <summary>
        /// Display name of the synthetic 255 entry; null means no such entry is added.
        /// </summary>
        public readonly string Inclde255Name;

        /// <summary>
        /// Attributes whose current values are filtered out of the list, rechecked on every
        /// rebuild.
        /// </summary>
        readonly List<PPAttribute> _listExcludePPValues;

        public readonly PPAttribute _parentValuePPAttribute;

        /// <summary>
        /// Inclusive range of kept values; the default 0..255 keeps everything, because 255 itself
        /// is always skipped.
        /// </summary>
        private int min = 0;
        private int max = 255;

        /// <summary>
        /// Values kept even when outside min..max.
        /// </summary>
        private List<int> includeValues = new List<int>();

        // Single(Shared object)
        public BindingListCBusObject(CBusBaseObject listBaseObject, string listPropertyName, string include255Name = null, List<PPAttribute> listExcludePPValues = null)
        {
            ListBaseObject = listBaseObject;
            // Subscribed so that a change to the listed property rebuilds this list.
            ListBaseObject.PropertyChanged += CBusParentObjectPropertyChanged;

            _listPropertyName = listPropertyName;
            _listExcludePPValues = listExcludePPValues;
            Inclde255Name = include255Name;

            if (listExcludePPValues != null)
            {
                foreach (PPAttribute ppAttribute in listExcludePPValues)
                {
                    ppAttribute.PropertyChanged += ExcludedValuePropertyChanged;
                }
            }

            PopulateList();
        }

        // ParentChild
        public BindingListCBusObject(CBusBaseObject parentBaseObject, string parentListPropertyName, PPAttribute parentValuePPAttribute, string listPropertyName, string include255Name = null, List<PPAttribute> listExcludePPValues = null)
        {
            _cBusParentObject = parentBaseObject;

            _parentListPropertyName = parentListPropertyName;
            _parentValuePPAttribute = parentValuePPAttribute;
            _parentValuePPAttribute.PropertyChanged += ParentValuePPAttributePropertyChanged;

            _listPropertyName = listPropertyName;
            _listExcludePPValues = listExcludePPValues;
            Inclde255Name = include255Name;

            // Must run before PopulateList, which reflects on ListBaseObject chosen here.
            PopulateListBaseObject();

            if (listExcludePPValues != null)
            {
                foreach (PPAttribute ppAttribute in listExcludePPValues)
                {
                    ppAttribute.PropertyChanged += ExcludedValuePropertyChanged;
                }
            }

            PopulateList();
        }

        // ParentChildController       
        public BindingListCBusObject(CBusBaseObject parentBaseObject, string parentListPropertyName, PPAttribute parentValuePPAttribute, PPAttribute controllerPPAttribute, int controllerCheckValue, int controllerValue, string listPropertyName, string include255Name, List<PPAttribute> listExcludePPValues = null)
        {
            _cBusParentObject = parentBaseObject;

            _controllerPPAttribute = controllerPPAttribute;
            // A controller change can switch the selector, so it reselects the object and rebuilds
            // like a parent change.
            _controllerPPAttribute.PropertyChanged += ControllerPPAttributePropertyChanged;
            _controllerCheckValue = controllerCheckValue;
            _controllerValue = controllerValue;

            _parentListPropertyName = parentListPropertyName;
            _parentValuePPAttribute = parentValuePPAttribute;
            _parentValuePPAttribute.PropertyChanged += ParentValuePPAttributePropertyChanged;

            _listPropertyName = listPropertyName;
            _listExcludePPValues = listExcludePPValues;
            Inclde255Name = include255Name;

            PopulateListBaseObject();

            if (listExcludePPValues != null)
            {
                foreach (PPAttribute ppAttribute in listExcludePPValues)
                {
                    ppAttribute.PropertyChanged += ExcludedValuePropertyChanged;
                }
            }

            PopulateList();
        }

        // Single(Shared object)
        public BindingListCBusObject(CBusBaseObject listBaseObject, string listPropertyName, string include255Name, List<PPAttribute> listExcludePPValues, int min, int max, List<int> include)
        {
            ListBaseObject = listBaseObject;
            ListBaseObject.PropertyChanged += CBusParentObjectPropertyChanged;

            _listPropertyName = listPropertyName;
            _listExcludePPValues = listExcludePPValues;
            Inclde255Name = include255Name;

            if (listExcludePPValues != null)
            {
                foreach (PPAttribute ppAttribute in listExcludePPValues)
                {
                    ppAttribute.PropertyChanged += ExcludedValuePropertyChanged;
                }
            }

            this.min = min;
            this.max = max;

            // Replaces the default empty include list with the caller's values.
            includeValues = include;

            PopulateList();
        }

        void ControllerPPAttributePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PopulateListBaseObject();
            PopulateList();
        }

        void PopulateListBaseObject()
        {
            int parentIndex = _parentValuePPAttribute.ValueAsInt;
            // Example: check value 1, controller value 7; if the controller attribute reads 1, the
            // object with ValueAsInt 7 is chosen regardless of the parent attribute.
            if (_controllerPPAttribute != null && _controllerPPAttribute.ValueAsInt == _controllerCheckValue)
            {
                parentIndex = _controllerValue;
            }
            
                PropertyInfo p = _cBusParentObject.GetType().GetProperty(_parentListPropertyName);
                var list = p.GetValue(_cBusParentObject, null) as IList;

            if (list != null)
            {
                // 255 means take the first parent entry: its AddressAsInt becomes the index
                // matched below.
                if (parentIndex == 255)
                {
                    parentIndex = ((CBusBaseObject)list[0]).AddressAsInt;
                }

                foreach (CBusBaseObject cBusBaseObject in list)
                {
                    // The first entry whose ValueAsInt equals the index wins.
                    if (parentIndex == cBusBaseObject.ValueAsInt)
                    {
                        // Detach from the previous object so its changes no longer rebuild this
                        // list.
                        if(ListBaseObject != null)
                            ListBaseObject.PropertyChanged -= CBusParentObjectPropertyChanged;

                        ListBaseObject = cBusBaseObject;
                        ListBaseObject.PropertyChanged += CBusParentObjectPropertyChanged;

                        return;
                    }
                }

                // With no match the previous object stays selected; an empty CBusBaseObject is
                // used only when none was selected yet.
                if (ListBaseObject == null)
                    ListBaseObject = new CBusBaseObject();
            }
        }

        void ParentValuePPAttributePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PopulateListBaseObject();
            PopulateList();
        }

        void ExcludedValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PopulateList();
        }

        void CBusParentObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to other properties of the source object are ignored.
            if (e.PropertyName == _listPropertyName)
            {
                PopulateList();
            }
        }

        void PopulateList()
        {
            // Per-item ListChanged events are suppressed during the rebuild; ResetBindings at the
            // end raises one reset instead.
            RaiseListChangedEvents = false;

            IList sourceList = null;

            Clear();

            try
            {
                // A missing property or null ListBaseObject throws here; it is logged and the list
                // stays empty after Clear.
                PropertyInfo p = ListBaseObject.GetType().GetProperty(_listPropertyName);
                sourceList = p.GetValue(ListBaseObject, null) as IList;
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
            }

            if (sourceList != null)
            {
                // Every element must be a TDataStore, since the foreach casts each one outside the
                // try.
                foreach (TDataStore dataStore in sourceList)
                {
                    // Source entries with value 255 are dropped; 255 appears only as the optional
                    // synthetic entry.
                    if(dataStore.ValueAsInt == 255)
                    {
                        continue;
                    }

                    // && binds tighter than ||. Example: min 1, max 10, include {20}: 5 and 20 are
                    // kept, 15 is dropped.
                    if (dataStore.ValueAsInt >= min && dataStore.ValueAsInt <= max
                        || includeValues.Contains(dataStore.ValueAsInt))
                    {
                        bool valid = true;

                        if (_listExcludePPValues != null)
                        {
                            foreach (PPAttribute ppAttribute in _listExcludePPValues)
                            {
                                // Example: an excluded attribute currently holding 5 removes entry
                                // 5; it returns when that attribute changes.
                                if (ppAttribute.ValueAsInt == dataStore.ValueAsInt)
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }

                        if (valid)
                        {
                            Add(dataStore);
                        }
                    }
                }
            }

            if (Inclde255Name != null)
            {
                // Inserted at index 0 so the 255 option is always first.
                Insert(0, (TDataStore)new DataStore(Inclde255Name, 255));
            }

            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }
}
