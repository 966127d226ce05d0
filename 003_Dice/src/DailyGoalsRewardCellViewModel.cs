/*
 * Binds one reward line item to a commodity sprite and a thousands-formatted quantity. SetData
 * casts the bound object, and both getters fall back to null or "0" when no reward is set.
 */
using UnityEngine;
using TorneVik.Common;
using RentaFen;
using TorneVik.Client.Services;
using System.Text;

public class DailyGoalsRewardCellViewModel : ViewModel
{
    LineItemAdjustmentDto _reward;

    public DailyGoalsRewardCellViewModel()
    {

    }
   
    public override void SetData(object data)
    {
        // A direct cast throws on an object of another type, so the null check only catches null
        // input.
        _reward = (LineItemAdjustmentDto)data;
        if (_reward == null)
        {
            Debug.Log("Reward type not what was expected. Please debug", this);
            return;
        }
    }
    
    public Sprite CommoditySprite
    {
        get
        {
            StaticImages images = CommonServiceFactory.GetService<StaticImages>();
            return _reward != null ? images.CommodityImageSprite(_reward.CommodityKey, true) : null;
        }
    }

    public string CommodityRewardQuantity
    {
        get
        {
            if (_reward != null)
            {
                StringBuilder builder = new StringBuilder(_reward.Quantity.ThousandsFormattedString());
                return builder.ToString();
            }
            return "0";
        }
    }
}
