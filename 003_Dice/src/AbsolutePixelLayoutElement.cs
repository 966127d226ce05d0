/*
 * When overrideHeight is set, replaces the preferred height of this LayoutElement with a pixel
 * count turned into world units by the root canvas service and multiplied by the number of child
 * transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

public class AbsolutePixelLayoutElement : LayoutElement
{
    public bool overrideHeight;

    private RootCanvasInfoService _rootCanvasInfo;
    [HideInInspector]
    public int pixelHeightAndroid = 1;
    [HideInInspector]
    public int pixelHeightIOS = 1;
    [HideInInspector]
    public int pixelHeightIOSTablet = 1;

    protected override void Start()
    {
        base.Start();
        _rootCanvasInfo = CommonServiceFactory.GetService<RootCanvasInfoService>();
    }

    public override void CalculateLayoutInputVertical()
    {
        base.CalculateLayoutInputVertical();

        // The service is only fetched in Start, so any layout pass before Start keeps the height
        // from the base calculation.
        if (overrideHeight && _rootCanvasInfo != null)
        {
            var childrenCount = transform.childCount > 0 ? transform.childCount : 1;
            // Example: WorldYPerPixel 0.5, three children and pixelHeightAndroid 2 give 0.5 * 3 *
            // 2 = 3. With no children the count is treated as 1.
            preferredHeight = _rootCanvasInfo.WorldYPerPixel * childrenCount * pixelHeightAndroid;
        }
    }
}
