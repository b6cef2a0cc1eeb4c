/*
 * Common abstract base for this page's view models; adds no members.
 */
using MVVMBase;

namespace MultiSensorPage.ViewModel
{
    public abstract class BaseVM : ViewModelBase
    {

    }
}
