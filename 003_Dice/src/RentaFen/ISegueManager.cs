/*
 * Declares the one method RentaFen uses to perform a segue between view models.
 */
namespace RentaFen {
	public interface ISegueManager {
		void Segue(Segue segue, ViewModel from, ViewModel to, bool reverseEdge);
	}
}
