using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Cymetec;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Services.Networking;
using LeanplumSDK;

namespace Dice.Client.Modules.Localization
{
/// <summary>
/// Static key-to-text table for one language, with remote overrides applied on top.
/// </summary>
public static class LocalizationManager
{
    private static Dictionary<string, string> _strings = new Dictionary<string, string>();
    private static string _currentLocale = "en_US";
    private static string _currentLanguage = "en";
    private static string _overrideLanguage = null;
    private static bool _hasOverrides = false;
    private static Var<Dictionary<string, object>> _stringOverridesVariable;


    #region Public methods

    public static string CurrentLanguageCode {
		get { return _currentLanguage; }
	}

    public static bool IsBulkMode { get; set; }

    /// <summary>
    /// Can run again: the override language setter calls it with no argument, so the device locale
    /// is read afresh.
    /// </summary>
    public static void Initialize(string locale = null)
    {
        // The remote variable is defined only once, however often this runs.
        if (_stringOverridesVariable == null)
        {
            _stringOverridesVariable = Var.Define("StringOverrides", new Dictionary<string, object>());
        }

        _currentLocale = locale == null ? UnityDeviceInfo.GetLocale() : locale;
        if (string.IsNullOrEmpty(_currentLocale))
        {
            Debug.LogError("Failed to get device locale - defaulting to en_US but this should be fixed");
            _currentLocale = "en_US";
        }
        else if (_currentLocale.Length < 2)
        {
            Debug.LogError(string.Format("Got a non ISO compliant device locale of '{0}' - defaulting to en_US but this should be fixed", _currentLocale));
            _currentLocale = "en_US";
        }
        _overrideLanguage = PlayerPrefs.GetString("OverrideLanguage", null);
        // A saved override language is used as given and wins over the device locale.
        if (!string.IsNullOrEmpty(_overrideLanguage))
        {
            Debug.Log("Read _overrideLanguage = [" + _overrideLanguage + "]");
            _currentLanguage = _overrideLanguage;
        }
        else
        {
            // Keeps only the language part, e.g. "fr_CA" gives "fr".
            _currentLanguage = _currentLocale.Substring(0, 2);
        }
        // Must come before the overrides, because LoadStrings clears the table and would wipe
        // them.
        LoadStrings();

        // Apply overrides now if the variables are already loaded, and again each time they load.
        if (CymetecPlatform.Instance.experimentsService.AreVariablesLoaded)
        {
            LoadOverrideStrings();
        }
        CymetecPlatform.Instance.OnVariablesLoaded += () => {
            LoadOverrideStrings();
        };
    }

    static void LoadOverrideStrings()
    {
        bool hadOverrides = _hasOverrides;
        _hasOverrides = false;
        var stringOverrides = _stringOverridesVariable.Value;
        if (stringOverrides != null && stringOverrides.Count > 0)
        {
            foreach (var ov in stringOverrides)
            {
                Debug.Log("Remote override string [" + ov.Key + "] as [" + ov.Value + "]");
                // Values arrive as objects, so non-string values are stored as their ToString
                // text.
                _strings[ov.Key] = ov.Value.ToString();
                _hasOverrides = true;
            }
        }
        // If we have overrides now, notify the localization manager that the stings were updated
        //	if hasOverrides becomes false, it means that the Var was removed after me loaded them, we update the strings too!
        if (_hasOverrides || (!_hasOverrides && hadOverrides))
        {
            DomainEvents.Raise(new LocalizationsUpdatedEvent());
        }
    }

    public static string OverrideLanguage {
		get { return _overrideLanguage; }
		set {
			// Assigning the same value does nothing, so there is no reload and no event.
			if (_overrideLanguage != value) {
				_overrideLanguage = value;
				// Null removes the saved choice, so Initialize goes back to the device locale.
				if (_overrideLanguage == null) {
					PlayerPrefs.DeleteKey("OverrideLanguage");
				} else {
					PlayerPrefs.SetString("OverrideLanguage", _overrideLanguage);
				}
				Initialize();
				// Raised after the reload so listeners read the new language's strings.
				DomainEvents.Raise(new LocalizationsUpdatedEvent());
			}
		}
	}

	/// <summary>
	/// Returns null for a missing key unless both defaultEnglish and context are given.
	/// </summary>
	public static string GetString(string key, string defaultEnglish= null, string context = null)
	{
		string result = null;

        // We have theme specific translations based on the screen size. Because the text is attached to a GameObject and not dynamically sized in code
        // we need to use the current theme and look for that particular key first.
        string themeKey = String.Format("{0}[{1}]", key, ThemesDatabase.CurrentTheme.ToString().ToUpper());
        // First try the theme specific key, but fallback to just the key if not found
		if (!_strings.TryGetValue(themeKey, out result)) {
			// The default is stored under the key, so the warning shows once per key until strings
			// reload.
			if (!_strings.TryGetValue(key, out result) && defaultEnglish != null && context != null) {
				_strings[key] = defaultEnglish;
				Debug.LogWarning(string.Format("Localized value for key {0} not found - this key needs to be localized for language {1}", key, _currentLanguage));
				result = defaultEnglish;
			}
		}
		return result;
    }

    static string StringsAssetPath
    {
        // E.g. language "fr" gives "Localization/fr/strings" under a Resources folder.
        get { return "Localization/" + _currentLanguage + "/strings"; }
    }


    public static string SwapSearchingText(string orig)
    {
        string result = orig;
        // Matches both three dots and the single ellipsis character.
        if (result == "Searching..." ||
            result == "Searching…")
        {
            result = GetString("SearchingBuddyUsername");
        }
        return result;
    }
    #endregion

    #region local methods
	public static void LoadFromLocalizeDirect() {
	}

    private static void LoadStrings()
    {
        TextAsset txt = Resources.Load<TextAsset>(StringsAssetPath);
        // Missing files switch the language itself to en, so CurrentLanguageCode then reports
        // "en".
        if ((txt == null) && (_currentLanguage != "en"))
        {
            Debug.LogWarning(string.Format("Failed to find localized string for language {0}, will use English instead", _currentLanguage));
            _currentLanguage = "en";
            txt = Resources.Load<TextAsset>(StringsAssetPath);
        }
        if (txt == null)
        {
            // I used to raise an exception here, but this causes crashes (the build is not generated correctly and we therefore can't recover)
            // Instead, do nothing and the signal is that we return NULL on future GetString calls
            Debug.LogError("Failed to find localization resources at " + StringsAssetPath + " even for default language - this build is not packaged correctly");
        }
        else
        {
            var dictString = JsonConvert.DeserializeObject<Dictionary<string, LocalizableStringValue>>(txt.text);
            // Cleared only after parsing succeeds, so the old table survives until new text is
            // ready.
            _strings.Clear();
            foreach (var key in dictString)
            {
                _strings[key.Key] = key.Value.LocalizedValue;
            }
            // The parsed values are already copied into the table, so the asset is not needed.
            Resources.UnloadAsset(txt);
        }
    }
    #endregion
}
}
