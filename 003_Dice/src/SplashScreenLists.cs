/*
 * Asset holding the splash screen sprites in separate phone and tablet lists, plus a flag telling
 * SplashScreenShower to keep the last screen up until loading finishes. All values are set in the
 * inspector and exposed read-only.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scriptable object for holding various splash screen images.
/// </summary>
[CreateAssetMenu]
public class SplashScreenLists : ScriptableObject
{
#pragma warning disable 0649
    [SerializeField]
    private List<Sprite> _splashScreensPhone;

    [SerializeField]
    private List<Sprite> _splashScreensTablet;

    [Tooltip("Delay the last splash screen till the app has finished loading.")]
    [SerializeField]
    private bool _delayLastScreenTillLoaded;
#pragma warning restore 0649

    /// <summary>
    /// Returns the list itself, so a caller that changes it changes the asset's data.
    /// </summary>
    public List<Sprite> SplashScreensPhone {
        get {
            return _splashScreensPhone;
        }
    }

    public List<Sprite> SplashScreensTablet {
        get {
            return _splashScreensTablet;
        }
    }

    public bool DelayLastScreenTillLoaded {
        get
        {
            return _delayLastScreenTillLoaded;
        }
    }
}
