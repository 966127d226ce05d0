/*
 * After the base collection binding handles a value, moves a configured object to the last sibling
 * position under its parent.
 */
using UnityEngine;
using RentaFen;

public class KeepLastCollectionBinding:CollectionBinding
{
	#region Fields

	[SerializeField]
	protected GameObject lastItemInList;

	#endregion

	#region Protected Methods

	protected override void ReceiveValue(object val)
	{
		base.ReceiveValue(val);
		if(lastItemInList != null){
			lastItemInList.transform.SetSiblingIndex(lastItemInList.transform.parent.childCount - 1);
		}
	}

	#endregion
}
