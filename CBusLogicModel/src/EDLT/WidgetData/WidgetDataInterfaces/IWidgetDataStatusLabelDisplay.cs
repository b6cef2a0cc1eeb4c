namespace CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces
{
    /// <summary>
    /// Identifies a WidgetData class containing a property named StatusDisplayType which is responsible for turning the in-layout widget's display type field,
    /// and label display type into logic that can be followed.
    /// </summary>
    public interface IWidgetDataStatusLabelDisplay
    {
        /// <summary>
        /// Flags whether to display text on a in-layout widget based on the status of the bound unit.
        /// </summary>
        int StatusDisplayType { get; set; }

        /// <summary>
        /// Flags whether to display text on a in-layout widget based on the text label of the bound unit.
        /// </summary>
        int LabelDisplayType { get; set; }
    }
}
