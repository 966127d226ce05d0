namespace RentaFen {
	/// <summary>
	/// The animation types a Segue can add in the editor; see Segue.RealizeAnimationInstances.
	/// </summary>
	public enum Animations {
		Fold,
		Flip,
		Bounce,
		Fade,
		Pop,
		Screech,
		Shake,
		Stretch,
		Swing,
		Wipe,
		Slide,
		Animator,
		LayoutHeight,
		LayoutWidth,
		DimensionalScale
	}
}
