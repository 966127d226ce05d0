using UnityEngine;
using UnityEngine.UI;

namespace Dice.Client
{
	/// <summary>
	/// used to mark another gameobject as a parent of a LayoutWidthPercentParent for finding parent reference
	/// </summary>
	public class LayoutWidthParent : MonoBehaviour 
	{
		
	}
}
