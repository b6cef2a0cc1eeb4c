namespace EDLTCommon
{
    /// <summary>The eDLT hardware variants, told apart by the major number of the unit's hardware version.</summary>
    public enum EdltVariant
    {
        Unknown,
        StellarisPCI,
        TivaPCI,
        TivaNCC
    }
}
