/*
 * Presents one tier of a tower. SetData unpacks a Tier into its model, index and tower, picks
 * colour settings, and starts loading the tier images if the object is active; otherwise OnEnable
 * starts the load later. Start subscribes to tower updates and swaps in the new tower when the id
 * matches. The getters build the prize text, the challenge list (last to first) and the completion
 * state from the stored data, and a comparer lets bindings match challenges by master id. Images
 * arrive through TextureManager callbacks that raise their own property changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Dice.Client;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.DiceMasters;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

public class DMSTierViewModel : ViewModel
{
    TierModel _tier;
    int _index;
    TowerInfoModel _tower;
    /// <summary>
    /// Static, so the localized preamble is looked up once and shared by every instance.
    /// </summary>
    static string prizesPreambleText;
    /// <summary>
    /// Created up front so the image getters never see null; GetTierImages fills it in.
    /// </summary>
    TowerTierImages _tierImages = new TowerTierImages();
    TowerSkinColorSettings _colorSettings;

    public DMSTierViewModel()
    {
    }

    protected override void Start()
    {
        DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<TowerInfoModel>>(evt =>
        {
            // _tower stays null until SetData runs, so updates that arrive earlier are ignored.
            if (_tower != null && evt.Entity.Tower.Id == _tower.Tower.Id)
            {
                _tower = evt.Entity;
                // Passes no single property name, since a new tower affects TierComplete and the
                // Tower carried by each Masters entry.
                RaisePropertyChanged(null,null);
            }
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Unity cannot start a coroutine on an inactive object, so a SetData that arrived while
        // inactive gets its image load here; the load also reruns on every later enable.
        if (_tier != null)
        {
            StartCoroutine(GetTierImages());
        }
    }

    public override void SetData(object data)
    {
        // A direct cast: data that is not a Tier throws here, and null fails by the next line.
        Tier tier = (Tier) data;
        _tier = tier.Dto;
        _index = tier.Index;
        _tower = tier.Tower;
        _colorSettings = TowerSkinColorSettings.Get(_tower);

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(GetTierImages());
        }
        
        RaisePropertyChanged("Masters", Masters);
    }

    public int TierIndex { get { return _index; } }

    /// <summary>
    /// Notifies TierComplete only.
    /// </summary>
    public void RaiseAllProperties()
    {
        RaisePropertyChanged("TierComplete", TierComplete);
    }
    
    public bool TierComplete
    {
        // For example, a tower status index of 2 marks tiers 0 and 1 complete but not tier 2.
        get { return (_tower != null && _index < _tower.Status.TierIndex); }
    }

    public string TierPrizes
    {
        get
        {
            if (_tier == null || _tier.TierRewards.Length == 0)
            {
                return string.Empty;
            }

            if (prizesPreambleText == null)
            {
                prizesPreambleText = LocalizationManager.GetString("Prizes", "Prizes: {0}",
                    "Text displayed at the beginning of rewards lists.");
            }

            var sb = new StringBuilder();
            for (int i = 0; i < _tier.TierRewards.Length; i++)
            {
                var quantity = _tier.TierRewards[i].Quantity;
                string qtyStr;
                // Vanity frames and dice show only their icon, with no quantity.
                if (_tier.TierRewards[i].CategoryKey == "VanityFrames" || _tier.TierRewards[i].CategoryKey == "VanityDice")
                {
                    qtyStr = string.Empty;
                }
                else
                {
                    qtyStr = quantity.ThousandsFormattedString();
                }
                
                sb.Append(qtyStr);
                sb.Append(CommodityStringHelper.GetColoredSprite(_tier.TierRewards[i].CommodityKey, _colorSettings.HighestReachedTextColor, -3));
                // A separator goes only between items, so three rewards read "a + b + c".
                if (i < _tier.TierRewards.Length - 1)
                {
                    sb.Append(" + ");
                }
            }
            // The joined rewards fill the preamble's {0}, e.g. "Prizes: " followed by the list.
            return string.Format(prizesPreambleText, sb.ToString());
        }
    }

    public Sprite TierHeaderAvatar
    {
        get { return _tierImages.TierHeaderAvatar; }
    }

    public IEnumerable<MasterChallenge> Masters
    {
        get
        {
            if (_tier != null)
            {
                // Runs from last to first while IndexInTier keeps the array position, so three
                // challenges yield indexes 2, 1, 0. Each enumeration creates new MasterChallenge
                // objects, so references never match between enumerations; MastersComparer
                // compares master ids instead.
                for (int x = _tier.MasterChallenges.Length - 1; x >= 0; x--)
                {
                    yield return new MasterChallenge(_tier.MasterChallenges[x])
                    {
                        IndexInTier = x, 
                        TierIndex = _index,
                        TierModel = _tier,
                        Tower = _tower,
                    };
                }
            }
        }
    }

    MasterChallengeModelComparer _mastersComparer = new MasterChallengeModelComparer();
    public IEqualityComparer<object> MastersComparer { get { return _mastersComparer; } }

    public class MasterChallengeModelComparer : IEqualityComparer<object>
    {
        public MasterChallengeModelComparer()
        {
        }

        public bool Equals(object x, object y)
        {
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null | y == null)
            {
                return false;
            }
            var model1 = x as MasterChallenge;
            var model2 = y as MasterChallenge;
            // Objects that are not MasterChallenge never compare equal, not even to themselves.
            if (model1 != null && model2 != null)
                return model1.Dto.Master.Id == model2.Dto.Master.Id;
            return false;
        }

        public int GetHashCode(object obj)
        {
            var model = obj as MasterChallenge;
            // Matches Equals: the master id for challenges, the object's own hash otherwise.
            return model != null ? model.Dto.Master.Id.GetHashCode() : obj.GetHashCode();
        }
    }

    public Sprite MasterTierBackground
    {
        get
        {
            // Returns the shared default background until the skin's image has loaded.
            if (_tierImages != null && _tierImages.MasterTierBackground != null)
            {
                return _tierImages.MasterTierBackground;
            }
            return CommonServiceFactory.GetService<StaticImages>().DefaultDMSMasterBackgroundSprite;
        }
    }

    public bool HasRewards
    {
        get { return _tier != null && _tier.TierRewards.Length > 0; }
    }

    /// <summary>
    /// All the work runs in the first step, followed by a single yield; the sprites arrive later
    /// through callbacks.
    /// </summary>
    IEnumerator GetTierImages()
    {
        // Skin parse errors are logged and swallowed, so the header and background loads below
        // still run.
        try
        {
            if (_tier.Skin != null)
            {
                var properties = _tier.Skin.Deserialize();
                var values = properties["ImagePaths"].CoerceMap();
                _tierImages.SetTierBackgroundPath(values);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
            Debug.LogError("Did not set Images for " + _tier.Name + " properly");
        }

        // Each callback ignores a null texture, stores the sprite and raises only its own
        // property.
        if (_tier.HeaderPathLarge != null)
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_tier.HeaderPathLarge, texture =>
            {
                if (texture != null)
                {
                    _tierImages.TierHeaderAvatar = texture;
                    RaisePropertyChanged("TierHeaderAvatar", texture);
                }
            });
        }
        // This path comes from the skin parse above; while it is null, the getter keeps returning
        // the default background.
        if (_tierImages.MasterTierBackgroundImagePath != null)
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_tierImages.MasterTierBackgroundImagePath, texture =>
            {
                if (texture != null)
                {
                    _tierImages.MasterTierBackground = texture;
                    RaisePropertyChanged("MasterTierBackground", texture);
                }
            });
        }
        yield return null;
    } 

}
