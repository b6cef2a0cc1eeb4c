/*
 * A language entry whose ID maps onto Address (stored in Value) and whose TagValue maps onto
 * TagName (stored in Name), so the base reflection and display code work on it.
 */
using CBusLogicModel.CBusObjects.BaseObjects;

namespace CBusLogicModel.CBusObjects
{
    public class CBusLanguage : CBusBaseObject
    {
        public CBusLanguage(string oID, string ID, string Name)
        {
            OID = oID;
            Value = ID;
            TagName = Name;
        }

        public CBusLanguage()
            : base()
        {
        }

        public string ID
        {
            get { return this.Address; }
            set { this.Address = value; }
        }

        public string TagValue
        {
            get { return this.TagName; }
            set { this.TagName = value; }
        }
    }
}
