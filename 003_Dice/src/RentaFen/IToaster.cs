/*
 * Declares RentaFen's toaster interface, which defines no members.
 */
namespace RentaFen {
	public interface IToaster {
	}
}
