/*
 * TextMeshPro text binding that fades its CanvasGroup out, swaps the text, and fades back in. A
 * FadeTextOptional value lets the sender skip the fade. A plain value is treated as a string. When
 * the object is inactive in the hierarchy, the text is applied at once, since no coroutine can
 * run.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace RentaFen
{
	[RequireComponent(typeof(CanvasGroup))]
	public class TextMeshProFadeBinding : TextMeshProBinding
	{
		/// <summary>
		/// Wraps a new text with a flag choosing between a fading swap and an instant swap.
		/// </summary>
		public struct FadeTextOptional
		{
			public FadeTextOptional(string newText, bool fadeText)
			{
				NewText = newText;
				FadeText = fadeText;
			}

			public string NewText { get; private set; }
			public bool FadeText { get; private set; }
		}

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
			// With no fade possible, the flag is ignored. A value that is neither the struct nor a
			// string becomes null, so the base binding writes an empty string.
			if (!gameObject.activeInHierarchy)
			{
				if(val is FadeTextOptional) {
					FadeTextOptional optional = (FadeTextOptional)val;
					base.ReceiveValue(optional.NewText);
				} else {
					base.ReceiveValue(val as string);
				}
				return;
			}

			if (val is FadeTextOptional)
			{
				var optional = (FadeTextOptional)val;
				if (optional.FadeText)
				{
					StartCoroutine(FadeTextSwap(optional.NewText));
				}
				else
				{
					base.ReceiveValue(optional.NewText);
				}
			}
			else
			{
				// A value that is not a string arrives as null here, and the fade then exits at
				// once, leaving the current text unchanged.
				StartCoroutine(FadeTextSwap(val as string));
			}
		}

		/// <summary>
		/// Cancels a running fade. If this happens before the swap point, the new text is lost.
		/// OnEnable puts alpha back to 1.
		/// </summary>
		public void OnDisable()
		{
			StopAllCoroutines();
		}

		protected void OnValidate()
		{
			_fadeAnimationTime = Mathf.Max(_fadeAnimationTime, 0f);
		}

		private IEnumerator FadeTextSwap(string newText)
		{
			// Unlike the base binding, a null never clears the text on this path; it is dropped
			// without any fade.
			if (newText == null) yield break;

			float dt = 0f;
			while ((dt += Time.deltaTime) <= _fadeAnimationTime)
			{
				_textGroup.alpha = Mathf.Lerp(1f, 0f, dt / _fadeAnimationTime);
				yield return null;
			}

			_textGroup.alpha = 0f;
			// Set while alpha is 0, so the old and new strings never appear together.
			base.ReceiveValue(newText);

			dt = 0f;
			while ((dt += Time.deltaTime) <= _fadeAnimationTime)
			{
				_textGroup.alpha = Mathf.Lerp(0f, 1f, dt / _fadeAnimationTime);
				yield return null;
			}

			_textGroup.alpha = 1f;
		}
	}
}
