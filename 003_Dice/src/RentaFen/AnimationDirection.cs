namespace RentaFen {
	/// <summary>
	/// In for the view being moved to, Out for the view being moved from.
	/// </summary>
	public enum AnimationDirection {
		In,
		Out
	}
}
