using TorneVik.Common;

namespace Dice.Client
{
	/// <summary>
	/// Event fired when the indeterminate overlay's operation is changed.
	/// </summary>
	public class IndeterminateOperationChangedEvent : IDomainEvent
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public IndeterminateOperationChangedEvent()
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public IndeterminateOperationChangedEvent(IndeterminateOperation op)
		{
			// The parameterless constructor leaves Operation null; this one keeps the given
			// reference.
			this.Operation = op;
		}

		/// <summary>
		/// The new indeterminate operation.
		/// </summary>
		public IndeterminateOperation Operation { get; set; }
	}
}
