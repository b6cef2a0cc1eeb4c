/*
 * Marks properties that ReadXmlData skips when copying element text into properties.
 */
using System;

namespace CBusLogicModel.CustomAttributes
{
    public class IgnorePropertyForXMLAttribute : Attribute
    { }
}
