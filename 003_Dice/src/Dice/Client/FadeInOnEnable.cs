/*
 * Fades the attached UI Graphic from fully transparent to fully opaque every time the component is
 * enabled. A coroutine eases the alpha toward 1 with SmoothDamp, using the serialized time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
	
namespace Dice.Client 
{

	[RequireComponent(typeof(Graphic))]
	public class FadeInOnEnable : MonoBehaviour
	{
		[SerializeField]
		private float _fadeInSeconds = 0.5f;

		private void OnEnable() 
		{
			StartCoroutine(FadeIn());
		}

		private IEnumerator FadeIn() 
		{
			Graphic g = GetComponent<Graphic>();
			float currentAlpha = 0;
			float speed = 0;

			Color c = g.color;
			// The fade always starts from zero alpha, whatever alpha the graphic had before it was
			// enabled.
			c.a = currentAlpha;

			while(c.a < 1)
			{
				currentAlpha = Mathf.SmoothDamp(currentAlpha, 1, ref speed, _fadeInSeconds);
				c.a = currentAlpha;
				g.color = c;
				yield return null;
			}
			c.a = 1;
			g.color = c;
		}
	}
}
