/*
 * Shows a bound list of strings in a TextMeshPro text one item at a time. ReceiveValue stores an
 * enumerator and shows the first item. Update then starts a fade-out, swap and fade-in every
 * _timeBetweenFade seconds while the list has more than one item. The swap advances the enumerator
 * and starts again from the first item after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RentaFen;
using TorneVik.Common;
using TorneVik.Client.Services;
using TMPro;
/// <summary>
/// Class is used to cycle through a list of strings with fading animations
/// </summary>
[RequireComponent( typeof( TextMeshProUGUI ) )]
public class DynamicTextMeshProListBinding : PropertyBinding
{
	protected float _timer = 0f;
	[SerializeField]
	protected float _timeBetweenFade = 6f;
	[SerializeField]
	protected float _fadeDuration = 1f;
	protected TextMeshProUGUI _text;
	protected IEnumerator<string> _stringCollection;
	protected int _collectionSize;

	// Use this for initialization
	override protected void Start()
	{
		_text = GetComponent<TextMeshProUGUI>();

		base.Start();
	}


	override protected void ReceiveValue( object val )
	{
		var intCollection = val as IEnumerable<string>;
		if( intCollection != null )
		{
			// The count is taken up front so Update can skip cycling for lists with zero or one
			// item.
			_collectionSize = intCollection.NullSafeCount();
			_stringCollection = intCollection.GetEnumerator();

			if( _text != null && _stringCollection != null && _stringCollection.MoveNext() )
			{
				_text.text = _stringCollection.Current;
			}
		}
	}

	// Update is called once per frame
	virtual protected void Update()
	{
		_timer += Time.deltaTime;

		// The timer keeps running during a fade. With 6 seconds between fades and a 1 second fade,
		// a new fade starts every 6 seconds and the text is fully visible for about 5 of them.
		if( _timer >= _timeBetweenFade )
		{
			_timer = 0f;

			if( gameObject.activeInHierarchy && _collectionSize > 1 )
			{
				StartCoroutine( FadeAndChange() );
			}
		}
	}

	protected IEnumerator FadeAndChange()
	{
		float transitionTimer = 0f;

		// Fade Out
		while( transitionTimer <= 1f )
		{
			// Each half uses half of _fadeDuration, so with 1 second the alpha falls from 1 to 0
			// in about 0.5 seconds and then rises back.
			transitionTimer += Time.deltaTime / ( _fadeDuration * 0.5f );

			if( _text != null )
			{
				Color tempColor = _text.color;
				tempColor.a = Mathf.Lerp( 1f, 0f, transitionTimer );
				_text.color = tempColor;
			}

			yield return new WaitForEndOfFrame();
		}

		if( _text != null && _stringCollection != null )
		{
			// After the last item, Reset plus one MoveNext moves back to the first item.
			if( !_stringCollection.MoveNext() )
			{
				_stringCollection.Reset();
				_stringCollection.MoveNext();
			}

			_text.text = _stringCollection.Current;
		}

		transitionTimer = 0f;

		// Fade in
		while( transitionTimer <= 1f )
		{
			transitionTimer += Time.deltaTime / ( _fadeDuration * 0.5f );

			if( _text != null )
			{
				Color tempColor = _text.color;
				tempColor.a = Mathf.Lerp( 0f, 1f, transitionTimer );
				_text.color = tempColor;
			}

			yield return new WaitForEndOfFrame();
		}
	}
}
