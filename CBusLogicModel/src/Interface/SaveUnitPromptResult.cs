/*
 * Plain holder for the choices from a save prompt; Save is nullable, so it can also be left unset.
 */
namespace CBusLogicModel.Interface
{
    public class SaveUnitPromptResult : ISaveUnitPromptResult
    {
        public bool? Save { get; set; }
        public bool SaveToDatabase { get; set; }
        public bool SaveToNetwork { get; set; }
        public bool SaveEntireUnit { get; set; }
    }
}
