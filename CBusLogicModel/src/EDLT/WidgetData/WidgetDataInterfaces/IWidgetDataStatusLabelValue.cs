/*
 * Adds label and status value indexes to the inherited display type flags.
 */
namespace CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces
{
    public interface IWidgetDataStatusLabelValue :IWidgetDataStatusLabelDisplay
    {
        int LabelValueIndex { get; set; }

        int StatusValueIndex { get; set; }
    }
}
