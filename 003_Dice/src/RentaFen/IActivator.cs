/*
 * Declares RentaFen's activator interface, which defines no members.
 */
namespace RentaFen {
	public interface IActivator {
	}
}
