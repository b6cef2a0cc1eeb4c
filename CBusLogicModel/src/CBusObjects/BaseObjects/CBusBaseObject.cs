/*
 * Base for network objects that adds an address, a tag name and other string properties to
 * DataStore, and fills them by reflection. ReadXmlData takes the decoded text of the first element
 * named after each public property not marked IgnorePropertyForXML, then builds the display text
 * from global settings. GetProperties, SetProperties and SetProperty move values in and out by
 * property name or alias. They choose properties by a marker attribute passed in, such as DBLoad
 * or NWLoad. Subclasses can silence this class's change events through suspendNotifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Utilities;
using SharpCGateCommunicator;
using SharpLogger;

namespace CBusLogicModel.CBusObjects.BaseObjects
{
    public class CBusBaseObject : DataStore, INotifyPropertyChanged, IComparable, INotifyPropertyChanging, IDisposable
    {
        /// <summary>
        /// Silences only this class's two Notify methods; the DataStore Name setter raises
        /// DataStore's own event, which this flag does not affect.
        /// </summary>
        protected bool suspendNotifications;

        public CBusBaseObject()
        {
            Address = string.Empty;
            OID = string.Empty;
            TagName = string.Empty;
            FullPath = string.Empty;
        }

        [DBLoad]
        [NWLoad]
        public string Address
        {
            // Address is stored in DataStore.Value.
            get { return Value; }
            set { Value = value; }
        }

        [IgnorePropertyForXML]
        public int AddressAsInt
        {
            // TryParse yields 0 for empty or non-numeric text ("12" gives 12, "" gives 0), unlike
            // DataStore.ValueAsInt, which throws.
            get
            {
                int Result;

                int.TryParse(Address, out Result);
                return Result;
            }
            set { Address = value.ToString(CultureInfo.InvariantCulture); }
        }

        [NWLoad]
        public string EventLevel { get; set; }

        public string FullPath { get; set; }

        [DBLoad]
        public string OID { get; set; }

        [NWLoad]
        public string State { get; set; }

        [DBSave]
        [DBLoad]
        public string TagName
        {
            // Stored in DataStore.Name, so setting it raises DataStore's "Name" change event.
            get { return Name; }
            set { Name = value; }
        }

        #region IComparable Members

        /// <summary>
        /// Compares TagName text using ordinal, case-insensitive rules; a null argument returns -1,
        /// placing this object first.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj != null)
            {
                return string.Compare(ToString(), obj.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            return -1;
        }

        #endregion

        #region XML Write/Read Functions

        /// <summary>
        ///     Load XML data from the database.
        /// </summary>
        /// <param name="fullPath"></param>
        public virtual bool LoadXMLData(string fullPath)
        {
            //lets get the XML from the DB
            CGateRspResult DBresults = CGateCommunicatorFactory.DBGetXML(fullPath);
            // On any other status the object is left unchanged and false is returned; on Ok, the
            // XML under the "XML" key is read.
            if (DBresults.Status == ResultStatus.Ok)
            {
                ReadXmlData(DBresults.Dict["XML"]);
                return true;
            }
            return false;
        }

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (suspendNotifications)
            {
                return;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public void NotifyPropertyChanging(string info)
        {
            if (suspendNotifications)
            {
                return;
            }

            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(info));
            }
        }

        /// <summary>
        /// Returns the integer in the first Address element after entities are decoded, or -1 when
        /// there is no such element or its text is not an integer; for example, an Address of 12
        /// gives 12.
        /// </summary>
        protected int ReadAddressFromXML(string strXML)
        {
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(strXML);

            //first let's update the variables.
            XmlNodeList XMLNodeList;
            XMLNodeList = xmlDocument.GetElementsByTagName("Address");
            if (XMLNodeList.Count > 0)
            {
                var addressData = XMLConversion(XMLNodeList[0].InnerXml, false);
                if (addressData != null)
                {
                    var test = -1;

                    if (int.TryParse(addressData, out test))
                    {
                        return test;
                    }
                    return -1;
                }
            }
            else return -1;
            return -1;
        }

        public virtual XmlDocument ReadXmlData(string strXML)
        {
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(strXML);

            // GetElementsByTagName searches the whole document, so the /Network/Config subtree is
            // removed first to keep its elements from matching property names.
            var network = xmlDocument.SelectSingleNode("/Network");
            var xncRoot = xmlDocument.SelectSingleNode("/Network/Config");

            if (xncRoot != null && network != null)
            {
                network.RemoveChild(xncRoot);
            }

            var objectType = GetType();
            var pis = objectType.GetProperties();

            //first let's update the variables.
            XmlNodeList XMLNodeList;

            foreach (var pi in pis)
            {
                if (pi.GetCustomAttributes(typeof(IgnorePropertyForXMLAttribute), false).Length > 0)
                {
                    continue;
                }

                try
                {
                    // The first element with the property's name in document order is used,
                    // however deeply it is nested.
                    XMLNodeList = xmlDocument.GetElementsByTagName(pi.Name);
                    if (XMLNodeList.Count > 0)
                    {
                        // InnerXml keeps entity escapes, so XMLConversion decodes them before the
                        // value is stored.
                        var data = XMLConversion(XMLNodeList[0].InnerXml, false);
                        if (data != null)
                        {
                            // The value is always a string, so a property that is not a string, or
                            // has no setter, throws here.
                            pi.SetValue(this, data, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Each failure is logged and shown in a message box, and the loop carries on
                    // with the next property.
                    Log.LogException(ex);
                    MessageBox.Show(ex.Message);
                }
            }

            var formattedText = string.Empty;

            GlobalSoftwareParameters.UpdateValues();

            // Example: Address "7" with both options on gives "007 (07h) - " plus TagName; with
            // only hex on, Trim removes the leading space, giving "(07h) - ".
            if (GlobalSoftwareParameters.DisplayAddressValue)
            {
                formattedText += Address.PadLeft(3, '0');
            }

            if (GlobalSoftwareParameters.DisplayHex)
            {
                formattedText += " (" + AddressAsInt.ToString("X").PadLeft(2, '0') + "h)";
            }

            if (formattedText.Length > 0)
            {
                formattedText = formattedText.Trim() + " - ";
            }

            FormattedDisplay = formattedText + TagName;

            return xmlDocument;
        }

        public override string ToString()
        {
            return TagName;
        }

        #endregion Write XML Data

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Adds each marked property's ToString under its name and under each alias. A null value
        /// throws and skips that property. A duplicate key throws as well, so any later aliases of
        /// that property are skipped; the entries already added stay.
        /// </summary>
        protected internal virtual Dictionary<string, string> GetProperties(Type attributeType)
        {
            var nameValuePairs = new Dictionary<string, string>();

            var properties = GetType().GetProperties();
            foreach (var pi in properties)
            {
                try
                {
                    if (pi.GetCustomAttributes(attributeType, false).Any())
                    {
                        var value = pi.GetValue(this, null).ToString();
                        nameValuePairs.Add(pi.Name, value);

                        var aliases = pi.GetCustomAttributes(typeof(AliasAttribute), false) as AliasAttribute[];
                        if (aliases != null && aliases.Any())
                        {
                            foreach (var alias in aliases)
                            {
                                nameValuePairs.Add(alias.AliasValue, value);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                    Log.Error("Get porperty " + pi.Name + " for attribute " + attributeType + " error. " + ex.Message);
                }
            }

            return nameValuePairs;
        }

        /// <summary>
        /// Tries every pair even after a failure and returns false if any pair failed; with three
        /// pairs and an unmatched second, all three are attempted and the result is false.
        /// </summary>
        protected internal virtual bool SetProperties(
            Type attributeType, Dictionary<string, string> nameValuePairs)
        {
            var result = true;

            foreach (var pair in nameValuePairs)
            {
                result = SetProperty(attributeType, pair.Key, pair.Value) ? result : false;
            }

            return result;
        }

        /// <summary>
        /// Sets the first marked property whose name or alias exactly equals name (case-sensitive).
        /// A setter that throws is logged and the search goes on to later properties. Returns false
        /// when nothing matches.
        /// </summary>
        public virtual bool SetProperty(Type attributeType, string name, string value)
        {
            var properties = GetType().GetProperties();
            for (var i = 0; i < properties.Count(); i++)
            {
                var pi = properties[i];
                try
                {
                    if (pi.GetCustomAttributes(attributeType, false).Any())
                    {
                        if (pi.Name == name)
                        {
                            pi.SetValue(this, value, null);
                            return true;
                        }

                        var aliases = pi.GetCustomAttributes(typeof(AliasAttribute), false) as AliasAttribute[];
                        if (aliases != null && aliases.Any())
                        {
                            foreach (var alias in aliases)
                            {
                                if (alias.AliasValue == name)
                                {
                                    pi.SetValue(this, value, null);
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                    Log.Error("Set porperty " + name + ":" + value + " for attribute " + attributeType + " error. " + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        ///     CleanUp XML Variables.
        /// </summary>
        /// <param name="strTemp">The string temp.</param>
        /// <param name="bWrite">if set to <c>true</c> [b write] {for writing}.</param>
        /// <returns></returns>
        private string XMLConversion(string strTemp, bool bWrite)
        {
            if (bWrite)
            {
                // Writing escapes the five XML special characters.
                return SecurityElement.Escape(strTemp);
            }
            // Reading decodes the five predefined entities. &amp; comes last so "&amp;lt;" becomes
            // "&lt;" and not "<".
            strTemp = strTemp.Replace("&apos;", "'");
            strTemp = strTemp.Replace("&quot;", "\"");
            strTemp = strTemp.Replace("&gt;", ">");
            strTemp = strTemp.Replace("&lt;", "<");
            strTemp = strTemp.Replace("&amp;", "&");
            return strTemp;
        }
    }
}
