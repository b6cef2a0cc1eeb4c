namespace MVVMBase.Mapping
{
    /// <summary>
    /// Base of a unit family's global names (keys shared between its view models).
    /// </summary>
    public class GlobalName
    {
        private static readonly GlobalName Instance = new GlobalName();

        public static GlobalName GetInstance()
        {
            return Instance;
        }
    }
}
