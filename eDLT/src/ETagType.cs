namespace eDLT
{
    /// <summary>Label display types (CBusLogicModel CommonConstants lLabelTypes); Dynamic is "Dynamic Label/Icon".</summary>
    public enum ETagType
    {
        Dynamic = 10
    }
}
