using UnityEngine;
using RentaFen;
using UnityEngine.UI;

namespace Dice.Client
{
	public class OccludeChildren : MonoBehaviour
	{
		private int _previousNumChildren = 0;
		private int _previousNumTopmostActive = 0;

		[SerializeField]
		private int _numTopmostActive = 1;

		public int NumTopmostActive
		{
			get { return _numTopmostActive; }
			set { _numTopmostActive = value; }
		}

		public void SetDirty()
		{
			_previousNumChildren = 0;
		}

		// NOTE - Using late update so this shell be AFTER the MojoGUI post late update is done
		private void LateUpdate()
		{
			// Re-evaluates only when the child count or topmost count changes. SetDirty zeroes the
			// cached count to force a pass.
			if (_previousNumChildren != transform.childCount || _previousNumTopmostActive != _numTopmostActive)
			{
				_previousNumChildren = transform.childCount;
				_previousNumTopmostActive = _numTopmostActive;

				// The last child is topmost. Example: 4 children with 1 topmost occludes indices
				// 0–2. Children without a ViewModel still use up a slot.
				int determineVisibility = transform.childCount - 1; // start at the last child and count down incrementally
				int activeCount = 0;
				while (determineVisibility >= 0)
				{
					ViewModel viewModel = transform.GetChild(determineVisibility).GetComponent<ViewModel>();

					if(viewModel != null)
					{
						viewModel.IsOccluded = activeCount >= _numTopmostActive;
					}

					determineVisibility--;
					activeCount++;
				}
			} 
		}
	}
}
