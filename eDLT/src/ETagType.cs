namespace eDLT
{
    /// <summary>Label display types (006 CommonConstants lLabelTypes); Dynamic is "Dynamic Label/Icon".</summary>
    public enum ETagType
    {
        Dynamic = 10
    }
}
