/*
 * Fades an Image's alpha between 0 and 1 over time, and hides this component's own GameObject once
 * a fade to clear finishes. Callers reach the instance through Instance and call
 * EnableBlurTransition. That method cancels any running fade, reactivates the object and starts
 * BlurCoroutine, which lerps from the current alpha, so an interrupted fade carries on from where
 * it stopped.
 */
using RentaFen;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BlurManager : MonoBehaviour
{
    [SerializeField]
    private Image _blurPanel;

    [SerializeField]
    private float _defaultTransitionBlurTime;
    [SerializeField]
    private float _defaultTransitionDeblurTime;

    public static BlurManager Instance { get; private set; }

    private bool _transitioning;

    private Coroutine _blurCoroutine;

    private void Awake()
    {
        // Each Awake overwrites Instance, so it holds the most recently awakened BlurManager.
        Instance = this;
        // The object starts hidden, so EnableBlurTransition reactivates it before starting the
        // coroutine; Unity cannot start a coroutine on an inactive GameObject.
        ToggleGameObject(false);
    }

    public void EnableBlurTransition(bool toBlur, float transitionTime = -1)
    {
        // Zero or a negative value, including the default -1, selects the serialized default time
        // for the requested direction.
        if (transitionTime <= 0)
        {
            if (toBlur)
                transitionTime = _defaultTransitionBlurTime;
            else
                transitionTime = _defaultTransitionDeblurTime;
        }

        // StopCoroutine leaves _transitioning true; the new coroutine sets it again and clears it
        // when it finishes.
        if (_transitioning)
        {
            StopCoroutine(_blurCoroutine);
            _blurCoroutine = null;
        }

        ToggleGameObject(true);
        _blurCoroutine = StartCoroutine(BlurCoroutine(toBlur, transitionTime));
    }

    private IEnumerator BlurCoroutine(bool toBlur, float transitionTime)
    {
        _transitioning = true;

        float startTime = Time.time;
        float elapsedTime = 0f;
        float startAlpha = BlurAlpha;
        float endAlpha = toBlur ? 1 : 0;

        while (elapsedTime < transitionTime)
        {
            elapsedTime = Time.time - startTime;

            // Mathf.Lerp clamps the fraction to 1, so the frame that passes transitionTime lands
            // exactly on endAlpha. For example, from 0 with a 0.5s duration, 0.25s elapsed gives
            // 0.5.
            BlurAlpha = Mathf.Lerp(startAlpha, endAlpha, elapsedTime / transitionTime);

            yield return null;
        }

        // Only a finished fade to clear hides the object; a blur leaves it active at alpha 1.
        if (!toBlur)
            ToggleGameObject(false);

        _blurCoroutine = null;
        _transitioning = false;
    }

    private void ToggleGameObject(bool shouldEnable)
    {
        gameObject.SetActive(shouldEnable);
    }

    public float BlurAlpha
    {
        get { return _blurPanel.color.a; }
        // The whole color is reassigned with the old RGB kept and only alpha replaced; Vector4
        // converts implicitly to Color.
        private set { _blurPanel.color = new Vector4(_blurPanel.color.r, _blurPanel.color.g, _blurPanel.color.b, value); }
    }
}
