/*
 * Sizes a RectTransform's height to a fixed pixel count, converted to world units and multiplied
 * by the child count. Start runs the layout once. It then re-runs it on every
 * RootCanvasLayoutChangedEvent until OnDestroy unregisters the handler.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;
using TorneVik.Client.Services;

namespace Dice.Client
{
    public class AbsolutePixelHeight : MonoBehaviour
    {
        [SerializeField]
        private int _numPixels = 1;
        private RootCanvasInfoService _rootCanvasInfo;
        private RectTransform _rectTransform;
        private float? _origY;
        private IDomainEventHandler<RootCanvasLayoutChangedEvent> _layoutChangedHandler;
        private bool _isDestroyed = false;

        private IEnumerator Start()
        {
            // Waits one frame before fetching the service and RectTransform. Layout then runs and
            // the handler is registered.
            yield return null;
            _rootCanvasInfo = CommonServiceFactory.GetService<RootCanvasInfoService>();
            _rectTransform = GetComponent<RectTransform>();
            Layout();
            _layoutChangedHandler = DomainEvents.RegisterDomainEventHandler<RootCanvasLayoutChangedEvent>(evt =>
                {
                    Layout();
                });
        }

        private void OnDestroy()
        {
            _isDestroyed = true;
            DomainEvents.UnregisterDomainEventHandler<RootCanvasLayoutChangedEvent>(_layoutChangedHandler);
        }

        private void Layout()
        {
            // After OnDestroy has set the flag, further calls change nothing.
            if(!_isDestroyed)
            {
                Vector2 size = _rectTransform.sizeDelta;
                var childrenCount = transform.childCount > 0 ? transform.childCount : 1;
                // Only the height is replaced and the width of sizeDelta is kept. Example: 2
                // children, 3 pixels and WorldYPerPixel 0.25 give 0.25 * 2 * 3 = 1.5.
                size.y = _rootCanvasInfo.WorldYPerPixel * childrenCount * _numPixels;
                _rectTransform.sizeDelta = size;
            }
        }
    }
}
