/*
 * Overlay view model with no state or behaviour of its own beyond the ViewModel base.
 */
using Dice.Client;
using RentaFen;

public class DMSTowerOverlayViewModel : ViewModel
{
    public DMSTowerOverlayViewModel()
    {
    }
}
