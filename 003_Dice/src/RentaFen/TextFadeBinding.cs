/*
 * Text binding that fades its CanvasGroup out, swaps in the new value, then fades back in. The
 * fade runs only while the object is active in the hierarchy. Otherwise the value is applied at
 * once by the base TextBinding.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	[RequireComponent(typeof(CanvasGroup))]
	public class TextFadeBinding : TextBinding
	{		
		private CanvasGroup _textGroup;

		[SerializeField, Tooltip("The time in (s) the animation takes to fadeIn or fadeOut.")]
		private float _fadeAnimationTime = 1f;

		protected void Awake()
		{
			_textGroup = GetComponent<CanvasGroup>();
		}

		protected void OnEnable()
		{
			_textGroup.alpha = 1f;
		}

		protected override void ReceiveValue(object val)
		{
			// A coroutine cannot start on an inactive object, so the value is applied directly,
			// without a fade.
			if (!gameObject.activeInHierarchy)
			{
				base.ReceiveValue(val);
				return;
			}

            // Every value fades; the base binding applies it, including null, once faded out.
            StartCoroutine(FadeTextSwap(val));
		}

		/// <summary>
		/// Stops a fade midway. If it was still fading out, the new value is never applied.
		/// OnEnable then restores full alpha.
		/// </summary>
		public void OnDisable()
		{
			StopAllCoroutines();
		}

		protected void OnValidate()
		{
			_fadeAnimationTime = Mathf.Max(_fadeAnimationTime, 0f);
		}

		private IEnumerator FadeTextSwap(object newText)
		{
			var dt = 0f;
			// Alpha moves linearly with elapsed time. With a fade time of 1 s, alpha is 0.75 at dt
			// = 0.25. A fade time of 0 skips the loop whenever the frame time is above zero.
			while((dt += Time.deltaTime) <= _fadeAnimationTime)
			{
				_textGroup.alpha = Mathf.Lerp(1f, 0f, dt/_fadeAnimationTime);
				yield return null;
			}

			_textGroup.alpha = 0f;
			// Applied only once the text is fully invisible, so the old and new text never show
			// together.
			base.ReceiveValue(newText);

			dt = 0f;
			while((dt += Time.deltaTime) <= _fadeAnimationTime)
			{
				_textGroup.alpha = Mathf.Lerp(0f, 1f, dt/_fadeAnimationTime);
				yield return null;
			}

			_textGroup.alpha = 1f;
		}
	}
}
