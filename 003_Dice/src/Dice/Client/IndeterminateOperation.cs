namespace Dice.Client
{

	/// <summary>
	/// Storage class for data displayed by the indeterminate overlay.
	/// </summary>
	public class IndeterminateOperation
	{
		/// <summary>
		/// Represents whether the operation is currently running or finished running.
		/// </summary>
		public enum Status
		{
			Underway,
			Complete
		}

		/// <summary>
		/// Text is the message the overlay shows; CurrentStatus tells whether the work is still
		/// running.
		/// </summary>
		public string Text { get; set; }
		public Status CurrentStatus { get; set; }
	}
}
