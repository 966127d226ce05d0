/*
 * Stores a segue and the view model it leads to, as one pending transition.
 */
namespace RentaFen
{
	public class PendingSegue {
		public PendingSegue(Segue segue, ViewModel to) {
			Segue = segue;
			To = to;
		}
		
		public Segue Segue { get; set; }
		
		public ViewModel To { get; set; }
	}
}
