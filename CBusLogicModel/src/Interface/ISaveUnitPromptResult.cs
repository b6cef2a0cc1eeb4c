/*
 * Carries the answer to a save prompt: a nullable Save choice plus database, network and
 * whole-unit flags.
 */
namespace CBusLogicModel.Interface
{
    public interface ISaveUnitPromptResult
    {
        bool? Save { get; set; }

        bool SaveToDatabase { get; set; }

        bool SaveToNetwork { get; set; }

        bool SaveEntireUnit { get; set; }
    }
}
