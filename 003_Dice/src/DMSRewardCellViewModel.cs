/*
 * Backs one cell in a list of beaten masters. SetData takes a DefeatedMasterModel, starts loading
 * the avatar asynchronously, parses the master's three theme colours and raises change
 * notifications so bound views refresh. The getters read the stored model and colours. While no
 * model is set they return empty strings, and they show a spinner sprite until the avatar arrives.
 */
using Dice.Client;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

public class DMSRewardCellViewModel : ViewModel
{
    DefeatedMasterModel _data;
    Sprite _diceMasterIcon;
    /// <summary>
    /// These are out arguments in SetMasterColors, so every SetData overwrites them whether or not
    /// parsing succeeds.
    /// </summary>
    Color _masterStrokeColor = new Color(0,0,0,0);
    Color _masterBottomColor = new Color(0,0,0,0);
    Color _masterTopColor = new Color(0,0,0,0);

    public DMSRewardCellViewModel()
    {
    }

    public override void  SetData(object data)
    {
        _data = data as DefeatedMasterModel;
        // A null or other-typed argument clears _data and returns before any notification, so the
        // text getters fall back to empty strings while the icon and colours keep their earlier
        // values.
        if (_data == null) return;
        // Cleared so the getter shows the spinner, not the previous model's avatar, until the new
        // sprite loads.
        _diceMasterIcon = null;
        // Captured to drop late callbacks: if SetData runs again before this load finishes, _data
        // no longer equals requested and the older sprite is ignored.
        var requested = _data;
        CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_data.Master.AvatarPath, tex =>
        {
            if (tex && _data == requested)
            {
                _diceMasterIcon = tex;
                RaisePropertyChanged("DiceMasterIcon", DiceMasterIcon);
            }
        });
        SetMasterColors(_data.Master.ThemeSettings.BackgroundStrokeColor, _data.Master.ThemeSettings.BackgroundBottomColor, _data.Master.ThemeSettings.BackgroundTopColor);
        RaisePropertyChanged("ProfileBackgroundGradient", ProfileBackgroundGradient);
        RaisePropertyChanged("DMSProfileStroke", DMSProfileStroke);
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// The spinner stands in whenever no avatar has been stored yet.
    /// </summary>
    public Sprite DiceMasterIcon { get { return _diceMasterIcon ?? CommonServiceFactory.GetService<StaticImages>().LoadingSpinnerSprite; } }

    public Color[] ProfileBackgroundGradient
    {
        // Top colour first, then bottom.
        get { return new[] {_masterTopColor, _masterBottomColor}; }
    }

    public Color DMSProfileStroke
    {
        get { return _masterStrokeColor; }
    }

    public string RewardString
    {
        get { return _data == null ? string.Empty : _data.Rewards.NullSafeEnumerable().GetRewardString(); }
    }

    public string DiceMasterName
    {
        get { return _data == null ? string.Empty : _data.Master.Name; }
    }

    public string DiceMasterScore
    {
        get
        {
            if (_data == null) return string.Empty;
            // With the fallback format, a player score of 3 and a master score of 1 give "Won
            // 3:1".
            var winsubtitle = LocalizationManager.GetString("WonDMSSubtitle", "Won {0}:{1}", "Text snippet saying the player won, with the score being the {0} vs {1}. the player is {1}");
            return string.Format(winsubtitle, _data.PlayerScore, _data.MasterScore);
        }
    } 

    private void SetMasterColors(string s1, string s2, string s3)
    {
        ColorUtility.TryParseHtmlString(s1, out _masterStrokeColor);
        ColorUtility.TryParseHtmlString(s2, out _masterBottomColor);
        ColorUtility.TryParseHtmlString(s3, out _masterTopColor);
    }
}
