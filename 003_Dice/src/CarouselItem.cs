using UnityEngine;

public class CarouselItem : MonoBehaviour {
	private RectTransform lensRectTransform;
	private RectTransform itemRectTransform;
	private Vector3[] itemCorners = new Vector3[4];
	private Vector3[] lensCorners = new Vector3[4];

	void Start () {
		itemRectTransform = gameObject.GetComponent<RectTransform>();
		// The lens is the grandparent, so items must sit exactly two levels below it.
		lensRectTransform = gameObject.transform.parent.parent.GetComponent<RectTransform>();
	}

	private void Update() {
		itemRectTransform.GetWorldCorners(itemCorners);

		lensRectTransform.GetWorldCorners(lensCorners);

		//calculate the middle of the item in the lens
		var middleOfItem = (itemCorners[0].x + itemCorners[2].x) * 0.5f;
		var middleOfLens = (lensCorners[0].x + lensCorners[2].x) * 0.5f;

		//calculate the difference
		var shiftContent = middleOfItem - middleOfLens;

		//shiftContent is a pixel value so transform it into the rotation
		var angle = Mathf.Clamp(shiftContent / 2, -88, 88);

		//apply the rotation
		gameObject.transform.localEulerAngles = new Vector3(0f, angle, 0f);
	}
}
