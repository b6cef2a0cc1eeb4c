using System;
using System.Collections.Generic;
using System.Drawing;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.CBusObjects;

namespace CBusLogicModel
{
    /// <summary>
    /// A display tag for one variant of a group or level, with the image resolved for its type and
    /// value.
    /// </summary>
    public class TagDLT : CBusBaseObject
    {
        public TagDLT()
        {
            // Variant is zero-based, so this default shows as FlavourID "1".
            Variant = 0;
        }

        #region Disposal
        public override void Dispose()
        {
            // The image comes from a shared list or collection that owns it, so only the reference
            // is released here.
            if (Image != null) { Image = null; }

            base.Dispose();
        }
        #endregion Disposal

        public TagDLT(int iVariant, List<KeyValuePair<string, Image>> imageList)
        {
            Variant = iVariant;
            // TagType and TagValue are still null at this point, so the lookup matches no icon or
            // font and Image stays unset.
            PopulateImage(imageList);
        }

        public TagDLT(int iVariant, CBusGroup cBusGroup)
        {
            Variant = iVariant;
            ParentGroup = cBusGroup;
        }

        public TagDLT(int iVariant, CBusLevel cBusLevel)
        {
            Variant = iVariant;
            ParentLevel = cBusLevel;
        }

        public string LanguageID { get; set; }

        /// <summary> This returns the Variant + 1.</summary>
        /// <remarks>FlavourID is a concept in CBus Toolkit which defines the variant.  The view, however, has no knowledge of the Variant value.
        /// It simply deals with that FlavourID.  The additional logic makes sure that the Variant is set correctly.</remarks>
        public string FlavourID
        {
            // FlavourID is one-based and Variant zero-based; Variant 2 gives "3".
            get { return (Variant + 1).ToString(); }
            set
            {
                int iVariantNo = 0;
                // Unparsable or empty text leaves iVariantNo at 0, which the next line turns into
                // 1.
                int.TryParse(value, out iVariantNo);
                if (iVariantNo == 0) { iVariantNo = 1; }
                // Parsing "0" or "abc" gives Variant 0, and "5" gives Variant 4. Negative text
                // such as "-3" is kept and gives Variant -4.
                Variant = iVariantNo - 1;
            }
        }

        public string TagType { get; set; }

        public string TagValue { get; set; }

        public string DisplayText
        {
            get { return "Variant " + FlavourID; }
        }

        public int Variant { get; set; }

        public CBusGroup ParentGroup { get; set; }

        public CBusLevel ParentLevel { get; set; }

        public void PopulateImage(List<KeyValuePair<string, Image>> imageList)
        {
            // FlavourID always has at least one digit, so this check is always true.
            if (FlavourID.Length > 0)
            {
                if (TagType == "ICON")
                {
                    // Icon images come from the network's DLTP collection, found through the
                    // parent group or else the parent level. With both parents null this throws.
                    var dltImages = ParentGroup == null ?
                        ParentLevel.Group.Application.Network.DLTP :
                        ParentGroup.Application.Network.DLTP;

                    foreach (var item in dltImages)
                    {
                        // No break here, so when several keys match, the last matching image wins.
                        if (item.Key.ToString() == TagValue)
                        {
                            Image = item.Value;
                        }
                    }
                }
                else
                {
                    string strImage = TagValue;
                    if (TagType == "FONT")
                    {
                        // For fonts only the part before the first comma is used as the key;
                        // "Arial,12" looks up "Arial".
                        if (TagValue.IndexOf(',') > -1)
                        {
                            strImage = TagValue.Split(',')[0];
                        }
                    }

                    foreach (var item in imageList)
                    {
                        if (item.Key == strImage)
                        {
                            Image = item.Value;
                            // The first matching key wins for non-icon tags.
                            break;
                        }
                    }
                }
            }
        }
    }
}
