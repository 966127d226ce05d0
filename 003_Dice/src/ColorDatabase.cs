/*
 * Keeps colour entries in a serialized list and answers key lookups through a dictionary built
 * from that list. The dictionary is null until RecreateDictionary runs. Until then every query
 * returns false or null, and add and remove are refused. Add and remove edit the list and then
 * rebuild from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ColorDatabase : ScriptableObject
{
    [SerializeField]
    private List<ColorDatabaseEntry> colorLibrary;

    private Dictionary<string, ColorDatabaseEntry> colorDictionary;

    public static bool liveModeEnabled = false;
    /// <summary>
    /// Static, so this list and the flag above are shared by every ColorDatabase.
    /// </summary>
    public static List<IColorAccessorInterface> accessorsToUpdate = new List<IColorAccessorInterface>();

    public bool EntryExists(string key)
    {
        return colorDictionary == null ? false : colorDictionary.ContainsKey(key);
    }

    public ColorDatabaseEntry GetEntry(string key)
    {
        ColorDatabaseEntry entry;

        if (colorDictionary != null && colorDictionary.TryGetValue(key, out entry))
        {

            return entry;
        }
        return null;

    }

    public bool AddEntry(ColorDatabaseEntry entry)
    {
        if (colorDictionary == null)
        {
            return false;
        }

        if (colorDictionary.ContainsKey(entry.entryKey))
        {
            return false;
        }

        colorLibrary.Add(entry);
        RecreateDictionary();
        return true;
    }

    public bool RemoveEntry(string key)
    {
        if (colorDictionary == null)
        {
            return false;
        }

        if (!colorDictionary.ContainsKey(key))
        {
            return false;
        }

        // IndexOf matches the stored entry object itself, so the slot the dictionary points at is
        // the one removed.
        int index = colorLibrary.IndexOf(colorDictionary[key]);
        colorLibrary.RemoveAt(index);
        RecreateDictionary();
        return true;
    }

    public List<ColorDatabaseEntry> GetColorLibrary()
    {
        return colorLibrary;
    }

    public void RecreateDictionary()
    {
        // Sorts by key, then maps each key to its entry. A duplicate key in the list makes
        // ToDictionary throw, and AddEntry avoids that by refusing existing keys.
        colorLibrary = colorLibrary.OrderBy(x => x.entryKey).ToList();
        colorDictionary = colorLibrary.ToDictionary(x => x.entryKey, x => x);
    }

}

[Serializable]
public class ColorDatabaseEntry
{
    public string entryKey;
    public Color colorValue;
}
