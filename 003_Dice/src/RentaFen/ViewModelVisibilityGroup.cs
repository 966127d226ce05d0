using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// A parent of view models that is active only while one of its child view models is shown.
	/// </summary>
	public class ViewModelVisibilityGroup : MonoBehaviour {

		/// <summary>
		/// A child moved in from elsewhere counts as shown or hidden as it stands.
		/// </summary>
		public void HandleChildAdded(GameObject child) {
			var vm = child.GetComponent<ViewModel>();
			if (vm != null) {
				HandleChildViewModelVisible(vm, child.activeSelf);
			}
		}

		public void HandleChildViewModelVisible(ViewModel child, bool visible) {
			if (visible) {
				gameObject.SetActive(true);
				return;
			}

			for (int i = 0; i < transform.childCount; i++) {
				var other = transform.GetChild(i).GetComponent<ViewModel>();
				if (other != null && other != child && other.gameObject.activeSelf) {
					return;
				}
			}
			gameObject.SetActive(false);
		}
	}
}
