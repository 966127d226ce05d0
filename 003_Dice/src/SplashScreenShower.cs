/*
 * Shows splash screens while the next scene loads additively, then destroys every active object
 * tagged "SplashScreen". Start picks the phone or tablet list by camera aspect and runs two
 * coroutines side by side: one cycles sprites on a child Image, the other loads the scene. With
 * the delay flag set, the last sprite stays up and removal waits for
 * SceneLoader.OnMainScenesLoaded; otherwise removal follows the scene load. Without a lists asset,
 * no screens are shown but the scene still loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreenShower : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField]
    private SplashScreenLists _splashScreenLists;

    [Tooltip("The name of the next start scene (or next scene to load).")]
    [SerializeField]
    private string _nextSceneName;

    [Tooltip("The time to show each individual splash screen (in seconds).")]
    [SerializeField]
    private float _timeToShowSplashScreen;

    [SerializeField]
    private Camera _splashScreenCamera;
#pragma warning restore 0649

    /// <summary>
    /// Copied from the asset in Start and read by both coroutines; it stays false when no asset is
    /// attached.
    /// </summary>
    private bool _delayLastScreenTillLoaded;
    private Image _image;

    private void Start()
    {
        // Takes the first Image found on this object or its children.
        _image = GetComponentInChildren<Image>();

        List<Sprite> screens = null;
        if (_splashScreenLists == null)
        {
            Debug.LogWarning("Splashscreen asset is not attached, skipping splash screens");
        }
        else
        {
            screens = EstimateDeviceType();
            _delayLastScreenTillLoaded = _splashScreenLists.DelayLastScreenTillLoaded;
        }

        // Check if we have splash screens to show
        if (screens != null && screens.Count > 0)
        {
            StartCoroutine(ShowSplashScreens(screens));
        }
        // Started whether or not screens are shown, so loading runs alongside the slideshow.
        StartCoroutine(ChangeScene());
    }

    private List<Sprite> EstimateDeviceType()
    {
        // Get device aspect ratio (which is width:height).
        float aspect = _splashScreenCamera.aspect;
        // Aspect is width over height. For example, 0.6 is 0.15 from 0.75 and about 0.04 from
        // 0.5625, so the phone list is returned.
        float tipDeltaPhone = Mathf.Abs(9f / 16f - aspect); // 9:16 ratio.
        float tipDeltaTablet = Mathf.Abs(3f / 4f - aspect); // 3:4 ratio.
        // Ties pick the phone list. For example, an aspect of 0.7 is 0.1375 from phone and 0.05
        // from tablet, so the tablet list is returned.
        return tipDeltaPhone > tipDeltaTablet ? _splashScreenLists.SplashScreensTablet : _splashScreenLists.SplashScreensPhone;
    }

    private IEnumerator ChangeScene()
    {
        // Additive loading keeps the splash scene alive until its objects are destroyed.
        AsyncOperation asyncOp = SceneManager.LoadSceneAsync(_nextSceneName, LoadSceneMode.Additive);
        asyncOp.allowSceneActivation = true; //Start next scene. 
        while (!asyncOp.isDone)
        {
            // Progress is polled every half second, so removal can lag completion by up to 0.5
            // seconds.
            yield return new WaitForSeconds(.5f);
        }

        bool delayed = _delayLastScreenTillLoaded;
        
        // When delayed, removal waits for the main scenes even if this coroutine has already
        // finished.
        if (delayed)
        {
            //wait until Main game is loaded
            Dice.Client.SceneLoader.OnMainScenesLoaded += DestroySplashScreenObjects;
        }
        else
        {
            DestroySplashScreenObjects();   
        }
    }

    /// <summary>
    /// Shows the splashscreens
    /// </summary>
    private IEnumerator ShowSplashScreens(List<Sprite> screens)
    {
        //zero indexed screens that involves waiting
        for (int i = 0; i < screens.Count - 1; i++)
        {
            // Every screen but the last is shown for the set time; with a single screen this loop
            // is skipped.
            _image.sprite = screens[i];
            Debug.Log("Showing screen " + i.ToString());
            yield return new WaitForSeconds(_timeToShowSplashScreen);
        }

        //if we're not waiting, don't delay
        _image.sprite = screens [screens.Count - 1];
        // When delaying, the last sprite stays up until the objects are destroyed.
        if (!_delayLastScreenTillLoaded)
        {
            yield return new WaitForSeconds(_timeToShowSplashScreen);
        }
    }
    
    private void DestroySplashScreenObjects()
    {
        // Unsubscribing first makes the handler run once; removing a handler that was never added
        // does nothing.
        Dice.Client.SceneLoader.OnMainScenesLoaded -= DestroySplashScreenObjects;
        // Only active objects with the tag are found and destroyed.
        var splashScreenGameObjects = GameObject.FindGameObjectsWithTag("SplashScreen");
        for (var i = 0; i < splashScreenGameObjects.Length; ++i)
        {
            Destroy(splashScreenGameObjects[i]);
        }
    }
}
