/*
 * Tooltip view model that registers itself with CommonServiceFactory in Awake so other views can
 * fetch it, as InviteCellViewModel does in Start. It remembers its starting position and moves
 * between that position and spots just below target rects. Setting CurrentState notifies bindings.
 */
using RentaFen;
using UnityEngine;
using TorneVik.Common;



public class ToolTipViewModel: ViewModel
{
    private Vector3 _originalPosition;
    private Vector3 _currentPosition;

    private int _currentState;

    private void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    protected override void Start()
    {
        base.Start();
        this._originalPosition = this.gameObject.gameObject.transform.position;
        this._currentPosition = this.gameObject.gameObject.transform.position;
        this._currentState = 0;
    }
    public void SetPosition(RectTransform transform){
        this._currentPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // The tooltip is placed half the target's rect height below its position; for example, a
        // target at y 300 with height 80 puts it at y 260.
        this._currentPosition.y -= transform.rect.height / 2f;
        this.gameObject.gameObject.transform.position = this._currentPosition;
    }

    public void ResetPosition()
    {
        this.gameObject.gameObject.transform.position = this._originalPosition;
    }
    
    public int CurrentState
    {
        get { return this._currentState; }
        set
        {
            this._currentState = value;
            RaisePropertyChanged("CurrentState", this.CurrentState);
        }
    }
}
