using System;

namespace MultiSensorPage.ViewModel
{
    /// <summary>
    /// By wrapping the 'using' around an operation, it will automatically complete the operation
    /// by calling Dispose (which sets the internal _value to true). The static Inst returns this value (set to
    /// false) so we can use it as the using criteria.
    /// </summary>
    public class BoolDone : IDisposable
    {
        private bool _value;
        private static BoolDone _inst;
        public BoolDone(bool value)
        {
            _value = value;
        }

        public BoolDone()
            : this(false)
        {}

        public void Dispose()
        {
            _value = true;
        }

        public static implicit operator bool (BoolDone bd)
        {
            return bd._value;
        }

        public static BoolDone Inst()
        {
            // Inst always hands back the same shared object reset to false, so two nested or
            // concurrent uses share one flag.
            _inst = _inst ?? new BoolDone();
            _inst._value = false;
            return _inst;
        }
    }
}
