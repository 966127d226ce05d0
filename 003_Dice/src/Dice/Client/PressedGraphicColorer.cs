/*
 * Tints a UI graphic with a pressed color while a pointer is held on it, and can forward every
 * pointer event to the parent hierarchy. A pointer down starts a deferred check. The pressed color
 * is applied only if the pointer is still down after 0.1 seconds and has moved no more than a
 * screen-scaled distance, so drags and scroll starts don't flash the tint. Pointer up or exit
 * restores the color captured in Start, which prefers a theme accessor's color over the graphic's
 * own. Each color change is also broadcast by message name so other components in the hierarchy
 * can react.
 */
using System.Collections;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class PressedGraphicColorer : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
    {
		/// <summary>
		/// When set, color broadcasts go to the parent's whole hierarchy instead of this object and
		/// its children.
		/// </summary>
		[SerializeField] private bool _broadcastToParent;
		/// <summary>
		/// When set, each pointer handler re-dispatches its event starting at the parent. The event
		/// system delivers an event only to the first handler it finds, so without this the parent
		/// would not receive events this component handles.
		/// </summary>
		[SerializeField] private bool _sendPointerEventsToParent;
		
		[SerializeField] private Color _pressedColor = Color.white;
		public Color PressedColor
		{
			get { return _pressedColor; }
		}

        private Graphic _graphic;
		private ThemeColorDatabaseAccessor _themeColorDatabaseAccessor;
		private ThemeColorDatabaseButtonAccessor _themeColorDatabaseButtonAccessor;
        private Color _origColor;

        /// <summary>
        /// Re-entry guard: BroadcastMessage on this object also reaches this component's own
        /// SetColorPressed or SetColorUnpressed by name, which would otherwise recurse.
        /// </summary>
        private bool _isSettingColor = false;
        private bool _isPointerDown = false;
        /// <summary>
        /// Kept so a new press can stop a still-pending check from an earlier press.
        /// </summary>
        private Coroutine _handleDownRoutine;

		void Awake()
		{
			_themeColorDatabaseAccessor = GetComponent<ThemeColorDatabaseAccessor>();
			_themeColorDatabaseButtonAccessor = GetComponent<ThemeColorDatabaseButtonAccessor>();
		}

        void Start()
        {
            _graphic = GetComponent<Graphic>();
            // The original color is captured once, after Awake has looked up the theme accessors,
            // and is what every unpress restores.
            _origColor = GetGraphicColor();
        }

        public void UpdatePressedColor(Color newPressedColor)
        {
			_pressedColor = newPressedColor;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A repeated down while already held does not restart the check.
            if (!_isPointerDown)
            {
                _isPointerDown = true;

                if (_handleDownRoutine != null)
                {
                    StopCoroutine(_handleDownRoutine);
                }
                _handleDownRoutine = StartCoroutine(HandlePointerDownDeferred());
            }

			if (_sendPointerEventsToParent)
			{
				// Forwarding requires this transform to have a parent.
				ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(transform.parent.gameObject, eventData,
				                                                    ExecuteEvents.pointerDownHandler);
			}
        }

        private IEnumerator HandlePointerDownDeferred()
        {
            // The tolerance is one twenty-fifth of the screen width, clamped to 10 to 60 pixels. A
            // 1080 px wide screen gives 43.2 px, and a 200 px wide screen gives 10.
            float moveThreshold = Mathf.Clamp(Screen.width / 25f, 10f, 60f);
            var startPos = MojoApplication.Instance.Input.PointerPos;
            yield return new WaitForSeconds(0.1f);
            // If up or exit arrived during the wait, the flag is false and no tint is applied.
            if (_isPointerDown)
            {
                var moveDistanceInPixels = (MojoApplication.Instance.Input.PointerPos - startPos).magnitude;
                if (moveDistanceInPixels <= moveThreshold)
                {
                    SetColorPressed();
                }
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
			// Leaving the graphic ends the press, so a pending check finds the flag cleared and
			// does nothing.
			if (_isPointerDown)
			{
				SetColorUnpressed();
				_isPointerDown = false;
			}

			if (_sendPointerEventsToParent)
			{
				ExecuteEvents.ExecuteHierarchy<IPointerExitHandler>(transform.parent.gameObject, eventData,
				                                                    ExecuteEvents.pointerExitHandler);
			}
        }

        public void OnPointerUp(PointerEventData eventData)
        {
			if (_isPointerDown)
			{
				_isPointerDown = false;
				SetColorUnpressed();
			}

			if (_sendPointerEventsToParent)
			{
				ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(transform.parent.gameObject, eventData,
				                                                  ExecuteEvents.pointerUpHandler);
			}
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
			if (_sendPointerEventsToParent)
			{
				ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(transform.parent.gameObject, eventData,
				                                                     ExecuteEvents.pointerEnterHandler);
			}
        }

        public void OnPointerClick(PointerEventData eventData)
        {
			if (_sendPointerEventsToParent)
			{
				ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(transform.parent.gameObject, eventData,
				                                                     ExecuteEvents.pointerClickHandler);
			}
        }

        void OnEnable()
        {
            // On the first enable, OnEnable runs before Start, so _graphic is still null and this
            // reset changes no color.
            SetColorUnpressed();
        }

        private void SetColorPressed()
        {
            if (!_isSettingColor)
            {
                _isSettingColor = true;
                SetGraphicColor(_pressedColor);
                Broadcast("SetColorPressed");
                _isSettingColor = false;
            }
        }
        private void SetColorUnpressed()
        {
            if (!_isSettingColor)
            {
                _isSettingColor = true;
                SetGraphicColor(_origColor);
                Broadcast("SetColorUnpressed");
                _isSettingColor = false;
            }
        }

        private void Broadcast(string messageName)
        {
            // SendMessageOptions.DontRequireReceiver keeps the broadcast from logging an error
            // when nothing handles the message.
            if (_broadcastToParent)
            {
                transform.parent.gameObject.BroadcastMessage(messageName, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                this.BroadcastMessage(messageName, SendMessageOptions.DontRequireReceiver);
            }
        }

        private void SetGraphicColor(Color c)
        {
            if (_graphic != null)
            {
                var tmproGraphic = _graphic as TMPro.TextMeshProUGUI;
                
                if (tmproGraphic != null)
                {
                    tmproGraphic.color = c;
                }
                else
                {
                    _graphic.color = c;
                }
            }
        }

        /// <summary>
        /// Resolution order is the theme accessor's color, then the button accessor's idle color,
        /// then the graphic's current color, falling back to white. Each accessor is told to
        /// ForceUpdateColor before its value is read.
        /// </summary>
        private Color GetGraphicColor()
        {
            var c = Color.white;
			if (_themeColorDatabaseAccessor != null)
			{
				_themeColorDatabaseAccessor.ForceUpdateColor();
				c = _themeColorDatabaseAccessor.GetColorValue();
			}
			else if(_themeColorDatabaseButtonAccessor != null)
			{
				_themeColorDatabaseButtonAccessor.ForceUpdateColor();
				c = _themeColorDatabaseButtonAccessor.GetIdleColorValue();
			}
			else if (_graphic != null)
			{
				TMPro.TextMeshProUGUI tmproGraphic = _graphic as TMPro.TextMeshProUGUI;
				if (tmproGraphic != null)
				{
					c = tmproGraphic.color;
				}
				else
				{
					c = _graphic.color;
				}
			}

            return c;
        }
    }
}
