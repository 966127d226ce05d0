using RentaFen;
using UnityEngine;

public class ApplicationRootContentViewModel : RentaFen.ViewModel
{
    bool _rootScreenOrderFound;
    ApplicationRootViewModel.RootScreens _rootScreen;

    /// <summary>
    /// Gets the the root screen order for this view.
    /// </summary>
    /// <value>The the root screen order.</value>
    public ApplicationRootViewModel.RootScreens RootScreen
    {
        get
        {
            // Cached after the first successful lookup. Without the binding the default enum value
            // is returned, and the lookup repeats on every get.
            if (!_rootScreenOrderFound)
            {
                IntEqualActiveBinding rootScreenBinding = transform.GetComponent<IntEqualActiveBinding>();
                if (rootScreenBinding != null)
                {
                    _rootScreen = (ApplicationRootViewModel.RootScreens)rootScreenBinding.TargetInt;
                    _rootScreenOrderFound = true;
                }
            }
            return _rootScreen;
        }
    }
}
