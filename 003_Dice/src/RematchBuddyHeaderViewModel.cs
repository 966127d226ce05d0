/*
 * Header cell that takes a string through SetData and exposes it as HeaderTitle, raising a change
 * notification on each set.
 */
using UnityEngine;
using RentaFen;

public class RematchBuddyHeaderViewModel : ViewModel {

    private string _headerTitle;

    public RematchBuddyHeaderViewModel ()
    {

    }

    [SupportedDataTypes(typeof(string))]
    public override void SetData(object data)
    {
        HeaderTitle = (string)data;
    }


    public string HeaderTitle
    {
        get { return _headerTitle; }
        set 
        {
            _headerTitle = value;
            RaisePropertyChanged("HeaderTitle", HeaderTitle);
        }
    }
}
