/*
 * Service registered in Awake that holds inspector-assigned sprites for the weekly challenge UI.
 * Single sprites are exposed as properties. Lobby tiles (mountain, sky, rainbow), caret positions
 * and rank sprites are kept in indexed lists. Each indexed getter checks bounds and returns null
 * for a sprite or 0 for a caret position when the index is out of range, so callers get a fallback
 * rather than an exception. The count getters let callers loop over each list. Caret positions sit
 * in separate lists matched to mountain and rainbow tiles by index, and nothing checks that the
 * lengths agree.
 */
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;

public class WeeklyChallengeStaticImages : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField]
    private Sprite _mysteryDiceSpriteWithShadow;

    [SerializeField]
    private Sprite _mysteryDiceSpriteWithFrame;

    [SerializeField]
    private Sprite _megaBoxSprite;

    [SerializeField]
    private Sprite _milestonePrizeForfeitWithFrame;

    [SerializeField]
    private Sprite _megaBoxCircle;

    [SerializeField]
    private Sprite _giftGameCellBackground;

    [SerializeField]
    private Sprite _caret;

    [SerializeField]
    [Header("Lobby")]
    private List<Sprite> _weeklyChallengeMountainTiles = new List<Sprite>();

    [SerializeField]
    private List<Sprite> _weeklyChallengeSkyTiles = new List<Sprite>();

    [SerializeField]
    private List<Sprite> _weeklyChallengeRainbowTiles = new List<Sprite>();

    /// <summary>
    /// Entry i is meant for mountain tile i; the sky tiles have no caret list.
    /// </summary>
    [SerializeField]
    private List<float> _weeklyChallengeMountainTilesCaretPosition = new List<float>();

    [SerializeField]
    private List<float> _weeklyChallengeRainbowTilesCaretPosition = new List<float>();

    [SerializeField]
    private List<Sprite> _weeklyChallengeRanks = new List<Sprite>();
#pragma warning restore 0649

    void Awake()
    {
        CommonServiceFactory.Register<WeeklyChallengeStaticImages>(this);
    }

    /// <summary>
    /// With three tiles, index 3 or -1 returns null.
    /// </summary>
    public UnityEngine.Sprite GetWeeklyChallengeMountainTile(int index)
    {
        if (index < 0 || index >= _weeklyChallengeMountainTiles.Count)
        {
            return null;
        }
        return _weeklyChallengeMountainTiles[index];
    }

    public int GetWeeklyChallengeMountainTilesCount()
    {
        return _weeklyChallengeMountainTiles.Count;
    }

    public UnityEngine.Sprite GetWeeklyChallengeSkyTile(int index)
    {
        if (index < 0 || index >= _weeklyChallengeSkyTiles.Count)
        {
            return null;
        }
        return _weeklyChallengeSkyTiles[index];
    }

    public int GetWeeklyChallengeSkyTilesCount()
    {
        return _weeklyChallengeSkyTiles.Count;
    }

    public UnityEngine.Sprite GetWeeklyChallengeRainbowTile(int index)
    {
        if (index < 0 || index >= _weeklyChallengeRainbowTiles.Count)
        {
            return null;
        }
        return _weeklyChallengeRainbowTiles[index];
    }

    public int GetWeeklyChallengeRainbowTilesCount()
    {
        return _weeklyChallengeRainbowTiles.Count;
    }

    /// <summary>
    /// An out-of-range index gives 0f, which looks the same as a real position of 0.
    /// </summary>
    public float GetWeeklyChallengeMountainTileCaretPosition(int index)
    {
        if (index < 0 || index >= _weeklyChallengeMountainTilesCaretPosition.Count)
        {
            return 0f;
        }
        return _weeklyChallengeMountainTilesCaretPosition[index];
    }

    public float GetWeeklyChallengeRainbowTileCaretPosition(int index)
    {
        if (index < 0 || index >= _weeklyChallengeRainbowTilesCaretPosition.Count)
        {
            return 0f;
        }
        return _weeklyChallengeRainbowTilesCaretPosition[index];
    }

    /// <summary>
    /// Returns null outside 0 to WeeklyChallengeRankCount - 1.
    /// </summary>
    public UnityEngine.Sprite GetWeeklyChallengeRank(int index)
    {
        if (index < 0 || index >= _weeklyChallengeRanks.Count)
        {
            return null;
        }
        return _weeklyChallengeRanks[index];
    }

    /// <summary>
    /// A property, unlike the tile counts, which are methods.
    /// </summary>
    public int WeeklyChallengeRankCount
    {
        get { return _weeklyChallengeRanks.Count; }
    }

    /// <summary>
    /// These properties return the sprites as assigned in the inspector, which is null if none was
    /// set.
    /// </summary>
    public Sprite MysteryDiceWithShadow
    {
        get
        {
            return _mysteryDiceSpriteWithShadow;
        }
    }

    public Sprite MysteryDiceWithFrame
    {
        get
        {
            return _mysteryDiceSpriteWithFrame;
        }
    }

    public Sprite Megabox
    {
        get
        {
            return _megaBoxSprite;
        }
    }

    public Sprite MilestonePrizeForfeitWithFrame
    {
        get
        {
            return _milestonePrizeForfeitWithFrame;
        }
    }

    public Sprite MegaBoxCircle
    {
        get
        {
            return _megaBoxCircle;
        }
    }

    public Sprite GiftGameCellBackground
    {
        get
        {
            return _giftGameCellBackground;
        }
    }

    public Sprite Caret
    {
        get
        {
            return _caret;
        }
    }
}
