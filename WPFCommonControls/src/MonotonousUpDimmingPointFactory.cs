/*
 * Supplies new MonotonousUpDimmingPoint instances at (0, 0) with no neighbours to callers of
 * IDimmingPointFactory.
 */
namespace WPFCommonControls
{
    public class MonotonousUpDimmingPointFactory : IDimmingPointFactory
    {
        public IDimmingPoint CreateInstance()
        {
            return new MonotonousUpDimmingPoint();
        }
    }
}
