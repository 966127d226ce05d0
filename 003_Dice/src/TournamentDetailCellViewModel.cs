/*
 * Backs one row of a tournament details list, showing a rank standing's threshold, prize label,
 * reward text and trophy. SetData must run before any property is read, since each one
 * dereferences _standing. PlaceTrophy chooses the sprite from this standing's position in the
 * current tournament's standings.
 */
using System;
using UnityEngine;
using RentaFen;
using TorneVik.Common;
using Dice.Client.Modules.Localization;

public class TournamentDetailCellViewModel : ViewModel 
{
    TournamentRankStanding _standing;

	Color xpColor;

	public override void SetData(object data)
	{
		_standing = (TournamentRankStanding)data;
		// Green tint applied to XP-like reward text.
		xpColor = new Color32(20, 152, 65, 255);
		RaisePropertyChanged();
	}

	public int RankThreshold
	{
		get
		{
			return _standing.RankThreshold;
		}
	}

	public long RankScore 
	{
		get 
		{
			return _standing.RankScore;
		}
	}

	public string CommodityString
	{
		get 
		{
			string retVal = string.Empty;
			// Each reward becomes its formatted quantity followed by its sprite string, joined
			// with " + ", and the last reward gets no separator.
			for(int i=0; i < _standing.Rewards.NullSafeCount(); i++)
			{
				string commodityAsString = ((int)_standing.Rewards[i].Quantity).ThousandsFormattedString() + CommodityStringHelper.GetSprite( _standing.Rewards[i].Key);

				// Substring checks on CategoryKey, which is assumed non-null, decide which rewards
				// are colored green.
				if ( _standing.Rewards[i].CategoryKey.Contains("Achievements") 
				    || _standing.Rewards[i].CategoryKey.Contains("XP") 
				    || _standing.Rewards[i].CategoryKey.Contains("Stars"))
				{
					commodityAsString =CommodityStringHelper.ColorString(commodityAsString, xpColor);
				}

				retVal += commodityAsString;

				if (i + 1 != _standing.Rewards.Count)
				{
					retVal+= " + ";
				}
			}
			return retVal;
		}
	}

    public string PlaceTitle
    {
	    get
	    {
			// A threshold of 1 always reads as the grand prize, even for percent ranking.
			if(_standing.RankThreshold == 1)
			{
				return LocalizationManager.GetString("TournamentGrandPrize", "Grand Prize:", "Grand prize on tournament details");
			}
			else if(_standing.RankMethod == LeaderboardRankMethod.PercentRank)
			{
				return LocalizationManager.GetString("TournamentPercentagePrize", "Top ~% Prize:", "Percentage based prize on tournament details").LeanFormat(_standing.RankThreshold) ;
			}
			else
			{
				return LocalizationManager.GetString("TournamentPrize", "Top ~ Prize:", "Prize on tournament details").LeanFormat(_standing.RankThreshold) ;
			}
        }
    }

	public Sprite PlaceTrophy
	{
		get 
		{
			ClientTournamentDto ct = CommonServiceFactory.GetService<TournamentManager>().CurrentTournament;

			// Matches on RankThreshold. Positions 0, 1 and 2 map to gold, silver and bronze, and
			// later positions or no match fall back to bronze.
			for(int i=0; i < ct.Standings.NullSafeCount(); i++)
			{
				if(_standing.RankThreshold == ct.Standings[i].RankThreshold)
				{
					switch(i)
					{
					case 0: return CommonServiceFactory.GetService<StaticImages>().DefaultTournamentDeatilGoldSprite;
					case 1: return CommonServiceFactory.GetService<StaticImages>().DefaultTournamentDeatilSilverSprite;
					case 2: return CommonServiceFactory.GetService<StaticImages>().DefaultTournamentDeatilBronzeSprite;
					}
				}
			}
			return CommonServiceFactory.GetService<StaticImages>().DefaultTournamentDeatilBronzeSprite;
		}
	}
}
