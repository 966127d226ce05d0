/*
 * Lists four transition edges; LEFT and RIGHT are aliases with Left's and Right's values.
 */
namespace RentaFen {
	public enum TransitionEdge {
		Top,
		Bottom,
		Left,
		Right,
		LEFT = Left,
		RIGHT = Right
	}
}
