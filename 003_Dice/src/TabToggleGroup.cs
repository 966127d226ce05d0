/*
 * Shows the tab at an index as selected and all others unselected; an out-of-range index selects
 * none.
 */
using UnityEngine;

public class TabToggleGroup : MonoBehaviour
{
		public TabToggle[] toggles;

		public void SetToggle(int toggleIndex) {
				for (int i = 0; i < toggles.Length; i++) {
						toggles[i].SetUnselected();
						if (toggleIndex == i) {
								toggles[i].SetSelected();
						}
				}
		}
		
}
