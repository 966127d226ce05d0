/*
 * Lazily loads one ColorDatabase holder asset from Resources and caches it statically for every
 * later caller.
 */
using UnityEngine;

public class ActiveColorDatabase : ScriptableObject
{

    private const string _assetPath = "ActiveColorDatabase";
    private static ActiveColorDatabase _instance;

    public static ActiveColorDatabase Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = Resources.Load<ActiveColorDatabase>( _assetPath );
                // Lookups return nothing until this dictionary exists, so it is built right after
                // loading.
                _instance.ColorDatabase.RecreateDictionary();
            }

            return _instance;
        }
    }

    public ColorDatabase ColorDatabase;

}
