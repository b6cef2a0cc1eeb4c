/*
 * Gives a property an extra name that GetProperties and SetProperty also match.
 */
using System;

namespace CBusLogicModel.CustomAttributes
{
    public class AliasAttribute : Attribute
    {
        public string AliasValue { get; set; }

        public AliasAttribute(string str)
        {
            AliasValue = str;
        }
    }
}
