using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable asset that lists all themes and theme specific data
/// </summary>
[System.Serializable]
public class ThemesDatabase : ScriptableObject
{

    #region Path Constants

    //Active data paths
    public string activeArtFolderPath;
    public string activeFontsFolderPath;
    public string activeCommodityItemSpritesheetPath;
    public string activeAppIconPath;
    public string activeAppSoundPath;
    public string activeColorDatabasePath;
    public string activeSplashScreenListPath;

    //These paths structure folders in a themed folder by relative position within activeSpecificThemePath
    private static readonly string _relativeThemeArtFolderPath = "/Art";
    private static readonly string _relativeThemeFontsFolderPath = "/Art/Fonts";
    private static readonly string _relativeThemeSpritesheetFolderPath = "/TextMesh Pro/Resources/Sprite Assets";
    private static readonly string _relativeAppIconFolderPath = "/Plugins";
    private static readonly string _relativeAppSoundFolderPath = "/Sound";
    private static readonly string _relativeThemeColorDatabasePath = "/Resources/ActiveColorDatabase.asset";
    private static readonly string _relativeSplashScreenListPath = "/Art/SplashScreen/SplashScreenLists.asset";

    //The relative path in each Theme folder to any structured data
    private static readonly string _relativeSpecificThemeArtFolderPath = "/Art";
    private static readonly string _relativeSpecificThemeSpritesheetFolderPath = "/TMPSpritesheet";
    private static readonly string _relativeSpecificThemeAppIconFolderPath = "/Plugins";
    private static readonly string _relativeSpecificThemeAppSoundFolderPath = "/Sound";
    private static readonly string _relativeSpecificSplashScreenListPath = "/Art/SplashScreen/SplashScreenLists.asset";

    #endregion

    #region General Theme Info

    //Build script searches for this asset to set up build
    private static readonly string _activeDatabasePath = "ThemesDatabase";

    private static ThemesDatabase _loadedAsset;
    /// <summary>
    /// Singleton that retains the ThemeDatabase comment for quick asset loading
    /// </summary>
    public static ThemesDatabase Asset
    {
        get
        {
            // Unity's overloaded null check is also true after the asset is unloaded, so it is
            // loaded again on the next access.
            if (_loadedAsset == null)
            {
                ReloadDatabase();
            }
            return _loadedAsset;
        }
    }

    /// <summary>
    /// Forces the Database to get reload database from the Resources folder and sets up the active file paths
    /// </summary>
    public static void ReloadDatabase()
    {
        // Loads by the name "ThemesDatabase" from any Resources folder. If no such asset exists,
        // this returns null and the next line throws.
        _loadedAsset = Resources.Load<ThemesDatabase>(_activeDatabasePath);
        _loadedAsset.SetDefaultPaths();
    }

    /// <summary>
    /// List of all themes 
    /// Merges will need to add their ID into this list
    /// </summary>
    public List<Theme> themes;

    /// <summary>
    /// Always returns the current theme's enum
    /// </summary>
    public static Themes CurrentTheme
    {
        get
        {
            // This always returns Norsavan, whatever the themes list holds.
            return Themes.Norsavan;
        }
    }

    /// <summary>
    /// Themes should be be marked directly on top of their theme folder as the first folder off Assets
    /// Each new theme needs be expend this Enum
    /// Eg. Merges should add to this below
    /// </summary>
    public enum Themes
    {
        /// <summary>
        /// Unity saves enum fields by their numeric value, so reordering or removing members
        /// changes which theme existing Theme entries refer to.
        /// </summary>
        Dice,
        Belvenix, //Treat this as supporting older builds, do not remove
        Norsavan //Merges can start their number off here
    };


    #endregion

    #region Color Database

    private const string _ColorDatabaseBasePath = "Assets/Art/ColorDatabases/";
    private const string _ColorDatabaseAssetExtension = ".asset";

    /// <summary>
    /// These paths are project-relative ("Assets/..."). Every Themes member needs an entry here, or
    /// indexing by it throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<Themes, string> ColorDatabasePathMap = new Dictionary<Themes, string>
    {
        { Themes.Dice, _ColorDatabaseBasePath + "DiceColorDatabase" + _ColorDatabaseAssetExtension },
        { Themes.Belvenix, _ColorDatabaseBasePath + "BelvenixColorDatabase" + _ColorDatabaseAssetExtension },
        { Themes.Norsavan, _ColorDatabaseBasePath + "NorsavanColorDatabase" + _ColorDatabaseAssetExtension }
    };

    #endregion



    /// <summary>
    /// Sets the paths for each set of theme data
    /// Every theme MUST have be embedded within a folder in the Asset folder
    /// New themes need to extend this list
    /// </summary>
    public void SetDefaultPaths()
    {
        //Set paths for current active theme
        activeArtFolderPath = Application.dataPath + _relativeThemeArtFolderPath;
        activeFontsFolderPath = Application.dataPath + _relativeThemeFontsFolderPath;
        activeCommodityItemSpritesheetPath = Application.dataPath + _relativeThemeSpritesheetFolderPath;
        activeAppIconPath = Application.dataPath + _relativeAppIconFolderPath;
        activeAppSoundPath = Application.dataPath + _relativeAppSoundFolderPath;
        activeColorDatabasePath = Application.dataPath + _relativeThemeColorDatabasePath;
        activeSplashScreenListPath = Application.dataPath + _relativeSplashScreenListPath;

        //Set paths for each theme, relative to the activeSpecificThemePath (the assets data path)
        foreach (Theme theme in themes)
        {
            // Null entries in the list are skipped, so their paths stay unset.
            if (theme != null)
            {
                // Base dice client folder within unity repo
                string basePath = Application.dataPath.Substring (0, Application.dataPath.LastIndexOf ("/") - 1);
                // tornevikclient path
                basePath = basePath.Substring (0, basePath.LastIndexOf ("/"));

                // The enum member name is the folder name, so a Norsavan theme resolves to
                // "<base>/Themes/Norsavan" and the folder must match the name exactly.
                string specificThemePath = basePath + "/Themes/"+theme.theme.ToString();

				theme.artFolderPath = specificThemePath + _relativeSpecificThemeArtFolderPath;
				// Fonts resolve to "<theme folder>/Art/Fonts".
				theme.fontsFolderPath = specificThemePath + _relativeThemeFontsFolderPath;
				theme.commodityItemSpritesheetPath = specificThemePath + _relativeSpecificThemeSpritesheetFolderPath;
				theme.appIconFolderPath = specificThemePath + _relativeSpecificThemeAppIconFolderPath;
				theme.appSoundFolderPath = specificThemePath + _relativeSpecificThemeAppSoundFolderPath;
				theme.splashScreenListPath = specificThemePath + _relativeSpecificSplashScreenListPath;

            }
        }
    }
}

/// <summary>
/// Serializable class that lists specific themed data
/// </summary>
[System.Serializable]
public class Theme
{
    /// <summary>
    /// Also picks the folder under Themes that this entry's paths point to.
    /// </summary>
    public ThemesDatabase.Themes theme;
    public string artFolderPath;
    public string fontsFolderPath;
    public string commodityItemSpritesheetPath;
    public string appIconFolderPath;
    public string appSoundFolderPath;
	public string splashScreenListPath;



}
