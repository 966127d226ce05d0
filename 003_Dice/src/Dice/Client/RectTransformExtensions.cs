/*
 * Converts a RectTransform's world corners into a screen-space Rect with a top-left origin,
 * projecting through the canvas camera for camera and world canvases and without a camera for
 * overlay ones.
 */
namespace Dice.Client
{
    using UnityEngine;

    public static class RectTransformExtensions
    {
        public static Rect GetScreenRect(this RectTransform rectTransform, Canvas canvas)
        {
            Vector3[] fourCornersArray = new Vector3[4];
            Vector3[] twoCornersArray = new Vector3[2];

            rectTransform.GetWorldCorners(fourCornersArray);

            if (canvas.renderMode == RenderMode.ScreenSpaceCamera || canvas.renderMode == RenderMode.WorldSpace)
            {
                // GetWorldCorners fills corners bottom-left, top-left, top-right, bottom-right, so
                // index 1 is top-left and index 3 is bottom-right.
                twoCornersArray[0] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, fourCornersArray[1]);
                twoCornersArray[1] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, fourCornersArray[3]);
            }
            else
            {
                // Overlay canvases map world to screen directly, so no camera is passed.
                twoCornersArray[0] = RectTransformUtility.WorldToScreenPoint(null, fourCornersArray[1]);
                twoCornersArray[1] = RectTransformUtility.WorldToScreenPoint(null, fourCornersArray[3]);
            }

            // Flip y so the origin is at the top: with height 1080, a screen y of 900 becomes 180.
            twoCornersArray[0].y = Screen.height - twoCornersArray[0].y;
            twoCornersArray[1].y = Screen.height - twoCornersArray[1].y;

            // Size is bottom-right minus top-left, so flipped y values of 180 and 480 give a
            // height of 300.
            Rect ret = new Rect(twoCornersArray[0], twoCornersArray[1] - twoCornersArray[0]);

            return ret;
        }
    }
}
