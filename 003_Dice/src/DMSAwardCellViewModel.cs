/*
 * Shows one tower from a TowerInfoModel as an award-menu cell. SetData stores the model and
 * refreshes every bound property. The getters read the tower name, a localized streak subtitle and
 * a chest sprite picked by the streak's chest rank. OpenTower hands the same model to the tower
 * view and pushes that view.
 */
using Dice.Client.DiceMasters;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class DMSAwardCellViewModel : ViewModel
{
    private TowerInfoModel _data;

    public override void SetData(object data)
    {
        // The as-cast leaves _data null for any other type, and every getter dereferences it.
        base.SetData(_data = data as TowerInfoModel);
        RaiseAllPropertiesChanged();
    }

    public string TowerName
    {
        get { return _data.Tower.Name; }
    }
    public string SubStreakText
    {
        get
        {
            var subText = LocalizationManager.GetString("AwardDmsSubtext", "You have a {0} Streak so far!", "shown as a subtitle in the awards menu for in-progress towers. {0} is how long the streak is.");
            // With a StreakCount of 4, the fallback text reads "You have a 4 Streak so far!".
            return string.Format(subText, _data.Status.StreakCount);
        }
    }

    public UnityEngine.Sprite StreakChest
    {
        get { return CommonServiceFactory.GetService<StaticImages>().GetDmsChestSprite(_data.GetStreakChestRank(_data.Status.StreakCount)); }
    }

    public void OpenTower()
    {
        RaiseTrigger("OpenTower");
        var dmsTowerView = CommonServiceFactory.GetService<Views>().DMSTowerView;
        dmsTowerView.SetTower(_data);
        CommonServiceFactory.GetService<RootViewStack>().Push(dmsTowerView);
    }
}
