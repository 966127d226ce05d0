using UnityEngine;

public class FindParentWithType : MonoBehaviour 
{
	/// <summary>
	/// Checks the given transform itself first, then recurses up through each parent. It returns
	/// the first component of type T it finds, or null once the root has none.
	/// </summary>
	public T FindParentWith<T>(Transform parentTransform) where T : MonoBehaviour {
		T component = parentTransform.GetComponent<T>();
		if(component == null) {

			if(parentTransform.parent != null) {
				return FindParentWith<T>(parentTransform.parent);
			} else {
				return null;
			}

		} else {
			return component;
		}
	}
}
