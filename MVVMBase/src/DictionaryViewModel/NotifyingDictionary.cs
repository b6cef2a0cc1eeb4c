/*
 * Adds a name-to-listener subscription table to a string-keyed dictionary of objects. Register
 * appends listeners under a property name, and BroadcastPropertyChange sends a typed change to one
 * of two groups. The default group is the listeners registered under the change's property name.
 * With wideSpread, it is the dictionary's own values instead, skipping the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MVVMBase.DictionaryViewModel
{
    public class NotifyingDictionary : ObservableDictionary<String, Object>
    {
       
        public Dictionary<String, List< Object>> SubscribeSpec { get; set; }


        public void BroadcastPropertyChange<T>(Object sender, PropertyChangedEventArgsWithValue<T> e, bool wideSpread = false)
        {
            if (e == null || e.PropertyName.Length == 0) { return; }
            
            if (!wideSpread)
            {
                List<object> interestedListeners = null;
                // Returns silently when nothing has been registered, when this property name has
                // no entry, or when its entry is null.
                if (SubscribeSpec == null || !SubscribeSpec.TryGetValue(e.PropertyName, out interestedListeners) || interestedListeners == null) { return; }
                // Only listeners implementing IListenPropertyChange for the same T are called, so
                // an int listener ignores a string change.
                interestedListeners.OfType<IListenPropertyChange<T>>().ToList().ForEach(l => { l.AcceptPropertyChange(sender, e); });
            }
            else
            {
                ((Dictionary<String, Object>)this).Where(entry => entry.Value is IListenPropertyChange<T> && entry.Value != sender)
                                                         .ToList()
                                                         .ForEach(entry => { if (entry.Value != sender) {(entry.Value as IListenPropertyChange<T>).AcceptPropertyChange(sender, e); } });
            }



        }

        public void Register(String propertyName, Object listener)
        {
            SubscribeSpec = SubscribeSpec ?? new Dictionary<string, List<object>>();
            List<object> interestedListeners = null;
            if (SubscribeSpec.TryGetValue(propertyName, out interestedListeners))
            {
                interestedListeners = interestedListeners ?? new List<object>();
                interestedListeners.Add(listener);
            }
            else
            {
                // Registering the same listener twice adds it twice, so it is notified twice.
                SubscribeSpec[propertyName] = new List<object>() { listener };
            }
        }
        
    }
}
