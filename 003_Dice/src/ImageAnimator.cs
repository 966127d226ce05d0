/*
 * Cycles the sibling Image's sprite through _frames at _framesPerSecond for as long as the object
 * stays enabled, wrapping from the last frame back to the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageAnimator : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _frames;
    [SerializeField]
    private float _framesPerSecond;

    void OnEnable()
    {
        StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        // With no frames, or a rate of zero or less, the coroutine ends at once and the sprite
        // stays as it was.
        if (_frames != null && _frames.Length > 0 && _framesPerSecond > 0f)
        {
            Image image = GetComponent<Image>();
            // At 4 fps the period is 0.25 s, and the first frame appears only after one period.
            float period = 1f / _framesPerSecond;
            int index = 0;
            while (true)
            {
                yield return new WaitForSeconds(period);
                image.sprite = _frames[index++];
                if (index == _frames.Length) index = 0;
            }
        }
    }
}
