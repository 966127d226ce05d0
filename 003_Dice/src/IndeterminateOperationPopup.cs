/*
 * Reference-counts reservations on one busy indicator. The first AddReservation creates an
 * IndeterminateOperation marked Underway and raises a change event, and the release that brings
 * the count back to zero marks it Complete and raises the event again.
 */
using Dice.Client;
using TorneVik.Client.Services;

public class IndeterminateOperationPopup
{
    IndeterminateOperation _indeterminateOperation;
    int _lifeCycleStack;
    bool _open;
    string _displayText;

    public IndeterminateOperationPopup(string displayText, bool addReservation)
    {
        _displayText = displayText;
        _lifeCycleStack = 0;
        _open = false;

        if (addReservation)
        {
            AddReservation();
        }
    }

    public IndeterminateOperationPopup(bool addReservation)
        : this(string.Empty, addReservation) { }

    public IndeterminateOperationPopup(string displayText)
        : this(displayText, true) { }

    public IndeterminateOperationPopup()
        : this(string.Empty, true) { }

    public void AddReservation()
    {
        ++_lifeCycleStack;

        // Later reservations made while it is open only raise the count, so nested callers share
        // one indicator; after completion, the next reservation builds a new operation object.
        if (!_open)
        {
            _open = true;
            _indeterminateOperation = new IndeterminateOperation
            { 
                Text = _displayText,
                CurrentStatus = IndeterminateOperation.Status.Underway
            };
            DomainEvents.Raise(new IndeterminateOperationChangedEvent(_indeterminateOperation));
        }
    }

    public void ReleaseReservation()
    {
        // Releases at zero are ignored, so extra calls cannot push the count below zero.
        if (_lifeCycleStack > 0)
        {
            --_lifeCycleStack;

            if (_lifeCycleStack <=0)
            {
                _open = false;
                _indeterminateOperation.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(_indeterminateOperation));
            }
        }
    }
}
