/*
 * Holds a serialized height, 1 by default, and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dice.Client
{
	public class MinimumPhysicalPixelHeight : MonoBehaviour 
	{
		[SerializeField]
		private float _height = 1f;
	}
}
