/*
 * Marker attribute with no data; code finds marked properties by reflection.
 */
using System;

namespace CBusLogicModel.CustomAttributes
{
    public class DBLoadAttribute : Attribute
    { }
}
