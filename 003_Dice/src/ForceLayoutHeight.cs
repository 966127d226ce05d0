/*
 * Each LateUpdate, sets the RectTransform's height to the layout group's preferred height plus
 * additionalHeight, keeping the width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceLayoutHeight : MonoBehaviour {

    public VerticalLayoutGroup layout;
    public RectTransform rectTransform;
    public float additionalHeight;

	void LateUpdate () {
        // The comparison leaves out additionalHeight, so with a nonzero value the two never match
        // and the height is rewritten every frame.
        if (rectTransform.sizeDelta.y != layout.preferredHeight)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, layout.preferredHeight + additionalHeight);
        }
	}


}
