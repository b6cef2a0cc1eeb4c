/*
 * A closed set of four network states, each one shared instance holding its text, so states can be
 * compared by reference. FromString maps the exact lowercase text back to its instance and returns
 * null for any other text, including other casing or null.
 */
namespace CBusLogicModel
{
    public sealed class CBusNetworkState
    {
        private const string _Ok = "ok";
        private const string _New = "new";
        private const string _Sync = "sync";
        private const string _Error = "error";

        public static readonly CBusNetworkState Ok = new CBusNetworkState(_Ok);
        public static readonly CBusNetworkState New = new CBusNetworkState(_New);
        public static readonly CBusNetworkState Sync = new CBusNetworkState(_Sync);
        public static readonly CBusNetworkState Error = new CBusNetworkState(_Error);

        private readonly string value;

        /// <summary>
        /// Private, so the four static fields are the only instances.
        /// </summary>
        private CBusNetworkState(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }

        public static CBusNetworkState FromString(string status)
        {
            switch (status)
            {
                case _Ok:
                    return Ok;
                case _New:
                    return New;
                case _Sync:
                    return Sync;
                case _Error:
                    return Error;
            }

            return null;
        }
    }
}
