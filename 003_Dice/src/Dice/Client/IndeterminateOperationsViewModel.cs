using RentaFen;
using UnityEngine;
using System.Collections.Generic;
using TorneVik.Client.Services;

namespace Dice.Client 
{
	/// <summary>
	/// Busy indicator, shown while at least one indeterminate operation is ongoing.
	/// </summary>
	public class IndeterminateOperationsViewModel : ViewModel
    {
		private HashSet<IndeterminateOperation> _operations = new HashSet<IndeterminateOperation>();

		protected override void Start()
		{
			base.Start();

			DomainEvents.RegisterDomainEventHandler<IndeterminateOperationChangedEvent>(evt =>
				{
					var prevCount = _operations.Count;
					if(evt.Operation.CurrentStatus == IndeterminateOperation.Status.Underway)
					{
						// Using a set means a repeated Underway event for the same operation is not
						// counted twice, and removing an unknown operation does nothing.
						_operations.Add(evt.Operation);
					}
					else //operation completed
					{
						_operations.Remove(evt.Operation);
					}

					RaisePropertyChanged("OperationText", OperationText);

					// Triggers fire only on edges between none and some, so overlapping operations
					// play "In" once and "Out" once.
					if(_operations.Count == 0 && prevCount > 0)
					{
						RaiseTrigger("Out");
					}
					else if(_operations.Count == 1 && prevCount == 0)
					{
						RaiseTrigger("In");
					}
				});
		}

		public string OperationText
		{
		    get { return null;  }
		}
	}
}
