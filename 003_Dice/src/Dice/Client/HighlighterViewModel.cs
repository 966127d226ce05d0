/*
 * Dims the screen around one UI element by arranging eight shade panels in a ring around the
 * target's rect, leaving the target itself uncovered. Highlight stores the target, margin and
 * shade color, calls the base Transition and positions the panels. LateUpdate repositions them
 * whenever the target's world position changes. Clear drops the target and transitions out. The
 * view registers itself as a service and starts hidden.
 */
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

namespace Dice.Client
{
    public class HighlighterViewModel : ViewModel
    {
        /// <summary>
        /// Black at 35% alpha, used by the single-argument Highlight overload.
        /// </summary>
        private static readonly Color _defaultShadeColor = new Color(0f, 0f, 0f, .35f);

        /// <summary>
        /// Indexes 0 to 7 are positioned in this order: top-left, top, top-right, middle-left,
        /// middle-right, bottom-left, bottom, bottom-right. The array needs at least eight entries,
        /// and each panel needs an Image.
        /// </summary>
        [SerializeField]
        private RectTransform[] _panels;
        private Image[] _panelImages;
        private RectTransform _currentTarget;
        /// <summary>
        /// Last world position the shades were placed for. Null forces a reposition on the next
        /// LateUpdate.
        /// </summary>
        private Vector3? _currentTargetPos = null;
        private float _currentMargin = 0f;

        void Awake()
        {
            CommonServiceFactory.Register<HighlighterViewModel>(this);

            _panelImages = new Image[_panels.Length];

            for (int i = 0; i < _panels.Length; i++)
            {
                _panelImages[i] = _panels[i].GetComponent<Image>();
            }

            // The view starts hidden and stays that way until a highlight transitions it in.
            gameObject.SetActive(false);
        }

        public void Highlight(RectTransform target)
        {
            Highlight(target, _defaultShadeColor);
        }

        public void Highlight(RectTransform target, Color shadeColor, float margin = 0f)
        {
            // A repeated call for the current target is ignored entirely, so a new color or margin
            // for that same target takes no effect until Clear is called or the target changes.
            if (target != _currentTarget)
            {
                _currentTarget = target;
                _currentTargetPos = null;
                _currentMargin = margin;
                Transition(null, false);

                for (int i = 0; i < _panelImages.Length; i++)
                {
                    _panelImages[i].color = shadeColor;
                }

                PositionShades();
            }
        }

        /// <summary>
        /// Each panel is parented to the target so its anchoredPosition is measured relative to the
        /// target, then parented back. For a 200x100 target with margin 10, the top-left panel goes
        /// to (-210, 110), and the top panel sits at (0, 110) with a width of 220.
        /// </summary>
        private void PositionShades()
        {
            for (int i = 0; i < _panels.Length; i++)
            {
                _panels[i].SetParent(_currentTarget);
            }

            _panels[0].anchoredPosition = new Vector2(-_currentTarget.rect.width - _currentMargin, _currentTarget.rect.height + _currentMargin);

            _panels[1].anchoredPosition = new Vector2(0, _currentTarget.rect.height + _currentMargin);
            _panels[1].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _currentTarget.rect.width + (_currentMargin * 2));

            _panels[2].anchoredPosition = new Vector2(_currentTarget.rect.width + _currentMargin, _currentTarget.rect.height + _currentMargin);

            // Middle Left
            _panels[3].anchoredPosition = new Vector2(-_currentTarget.rect.width - _currentMargin, 0);
            _panels[3].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _currentTarget.rect.height + (_currentMargin * 2));

            // Middle Right
            _panels[4].anchoredPosition = new Vector2(_currentTarget.rect.width + _currentMargin, 0);
            _panels[4].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _currentTarget.rect.height + (_currentMargin * 2));

            _panels[5].anchoredPosition = new Vector2(-_currentTarget.rect.width - _currentMargin, -_currentTarget.rect.height - _currentMargin);

            _panels[6].anchoredPosition = new Vector2(0, -_currentTarget.rect.height - _currentMargin);
            _panels[6].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _currentTarget.rect.width + (_currentMargin * 2));

            _panels[7].anchoredPosition = new Vector2(_currentTarget.rect.width + _currentMargin, -_currentTarget.rect.height - _currentMargin);

            for (int i = 0; i < _panels.Length; i++)
            {
                // SetParent keeps world positions by default, so the panels stay where they were
                // just placed while rejoining this view.
                _panels[i].SetParent(transform);
            }
        }

        public void Clear()
        {
            _currentTarget = null;

            // On an inactive view, clearing only forgets the target, and no transition is
            // requested.
            if (isActiveAndEnabled)
            {
                TransitionOut(false);
            }
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();

            if (_currentTarget != null)
            {
                // Only a change in the target's world position triggers a reposition. A target
                // that resizes without moving keeps the old shade layout.
                if (_currentTargetPos == null || _currentTargetPos.Value != _currentTarget.transform.position)
                {
                    PositionShades();
                    _currentTargetPos = _currentTarget.transform.position;
                }
            }
        }
    }
}
