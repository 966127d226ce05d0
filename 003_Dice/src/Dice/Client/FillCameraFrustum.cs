/*
 * Scales its object once at start to cover the whole view of the orthographic camera above it,
 * using the camera's render texture aspect when one is set and the screen's otherwise.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FillCameraFrustum : MonoBehaviour
    {
        private void Start()
        {
            Camera cam = GetComponentInParent<Camera>();
            if (cam == null)
            {
                Debug.LogWarning("No camera found to fill", this);
                return;
            }

            // orthographicSize is half the view height, so size 5 gives height 10, and a 1920x1080
            // screen gives width about 17.78.
            float worldScreenHeight = cam.orthographicSize * 2f;
            float worldScreenWidth = 0;
            if (cam.targetTexture != null)
            {
                worldScreenWidth = worldScreenHeight * (cam.targetTexture.width / (float)cam.targetTexture.height);
            }
            else
            {
                worldScreenWidth = worldScreenHeight * ((float)Screen.width / Screen.height);
            }

            transform.localScale = new Vector3(worldScreenWidth, worldScreenHeight, 0.1f);
        }
    }
}
