using Dice.Client;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.Collections;

/// <summary>
/// Registers itself as a service, caches the root canvas parts and keeps WorldYPerPixel current
/// whenever the screen layout changes.
/// </summary>
public class RootCanvasInfoService : MonoBehaviour
{
    RectTransform _canvasTransform;
    CanvasScaler _canvasScaler;
    Canvas _rootCanvas;
    Camera _rootCanvasCamera;
    float _worldYPerPixel;
    
    RootCanvasLayoutChangedEvent _layoutChangedEvent = new RootCanvasLayoutChangedEvent();

    void Awake()
    {
        CommonServiceFactory.Register<RootCanvasInfoService>(this);

        _canvasTransform = GetComponent<RectTransform>();
        _canvasScaler = GetComponent<CanvasScaler>();
        _rootCanvas = GetComponent<Canvas>();
        _rootCanvasCamera = _rootCanvas.worldCamera;

        // Started in both Awake and Start; each run waits for an EventSystem, so an early run can
        // finish before or after the later one.
        StartCoroutine(Compute());
    }

    void Start()
    {
        StartCoroutine(Compute());
        DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => StartCoroutine(Compute()));
    }

    public float WorldYPerPixel
    {
        get { return _worldYPerPixel; }
    }

    IEnumerator Compute()
    {
        // EventSystem.current is dereferenced below and is null until an EventSystem is enabled.
        yield return new WaitWhile(() => EventSystem.current == null);

        var worldHeight = _canvasTransform.rect.height;
        // Example: a canvas 1920 units tall on a 960-pixel screen gives 2 units per pixel.
        _worldYPerPixel = worldHeight / Screen.height;

        DomainEvents.Raise(_layoutChangedEvent);

        // Threshold is 3% of the dpi: 320 dpi gives round(9.6) = 10 pixels. Screen.dpi is 0 when
        // unknown, which gives 0.
        EventSystem.current.pixelDragThreshold = Mathf.RoundToInt(Screen.dpi * 0.03f);
    }

    public Canvas RootCanvas
    {
        get { return _rootCanvas; }
    }

    public Camera RootCanvasCamera
    {
        get { return _rootCanvasCamera; }
    }
    public RectTransform CoreCanvasTransform
    {
        get { return _canvasTransform; }
    }

    public Vector2 CoreCanvasSizeDelta
    {
        get { return _canvasTransform.sizeDelta; }
    }

    public Vector2 TransformScreenDeltaToCanvas(Vector2 delta)
    {
        if (_canvasScaler.screenMatchMode == CanvasScaler.ScreenMatchMode.MatchWidthOrHeight)
        {
            // Blends the width and height ratios by the match weight. Example: ratios 2 and 1 with
            // weight 0.5 scale a delta by 1.5.
            return delta * Mathf.Lerp(_canvasScaler.referenceResolution.x / Screen.width, _canvasScaler.referenceResolution.y / Screen.height, _canvasScaler.matchWidthOrHeight);
        }
        else
        {
            // Other match modes get the delta back unscaled.
            Debug.LogError("Trying to transform a screen delta for an unsupported canvas type.");
            return delta;
        }
    }
}
