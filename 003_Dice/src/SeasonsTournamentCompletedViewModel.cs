/*
 * Turns a TournamentHistoryModel passed to SetData into the title, time, score line and icon for a
 * completed-tournament cell, and opens that tournament's details on request. SetData stores the
 * model and picks the icon: a built-in default when no icon URL exists, otherwise a sprite fetched
 * asynchronously whose arrival raises a TournamentIcon change. The string properties read the
 * stored model on every access. They fall back to a localized default or an empty string when the
 * model or its metadata is missing.
 */
using System;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class SeasonsTournamentCompletedViewModel : ViewModel
{
    TournamentHistoryModel _tournament = null;
    Sprite _tournamentIcon;
    public SeasonsTournamentCompletedViewModel()
    {
    }

    public override void SetData(object data)
    {
        // Data of any other type leaves _tournament null, so the cell shows the default title and
        // empty time and subtitle texts.
        _tournament = data as TournamentHistoryModel;
        if (_tournament == null)
        {
            return;
        }

        if (_tournament.TournamentMetadata == null || _tournament.TournamentMetadata.IconUrl == null)
        {
            var imageService = CommonServiceFactory.GetService<StaticImages>();
            // Metadata without a URL can still select the premium default; with no metadata at all
            // the plain default is used.
            if (_tournament.TournamentMetadata != null && _tournament.TournamentMetadata.Type == TournamentType.Premium)
            {
                _tournamentIcon = imageService.DefaultPremiumTournamentIconSprite;
            }
            else
            {
                _tournamentIcon = imageService.DefaultTournamentIconSprite;
            }
        }
        else
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_tournament.TournamentMetadata.IconUrl, texture =>
            {
                _tournamentIcon = texture;
                // Raised because the sprite can arrive after the view has already read
                // TournamentIcon.
                RaisePropertyChanged(nameof(TournamentIcon), TournamentIcon);
            });
        }
    
    }

    public Sprite TournamentIcon
    {
        get { return _tournamentIcon; }
    }

    public string Name
    {
        get
        {
            return _tournament == null || _tournament.TournamentMetadata == null ?
                LocalizationManager.GetString("CompletedTournamentTitle", "Completed Tournament", "Default title shown on a completed tournament cell") :
                _tournament.TournamentMetadata.Name;
        }
    }

    public string TimeElapsed
    {
        get
        {
            return _tournament != null && _tournament.TournamentMetadata != null ?
                string.Format(LocalizationManager.GetString("CompletedTournamentTimeSince", "{0}", "Time elapsed displayed on completed fast play tournament cell"), _tournament.TournamentMetadata.End.Value.LocalizedTimeSince()) :
                string.Empty;
        }
    }

    public string TournamentSubtitle
    {
        get
        {
            return _tournament != null && _tournament.TournamentPlayer != null && _tournament.TournamentMetadata != null ? 
                string.Format(LocalizationManager.GetString("CompletedTournamentSubtitle", "Score: {0} Rank: {1}", "Score and rank text for the completed tournament cell"), _tournament.TournamentPlayer.Score, _tournament.TournamentPlayer.Rank) : 
                string.Empty;
        }
    }

    public void TournamentStandings()
    {
        // The details view is given the DTO cached under this tournament's Id, not the history
        // model itself.
        var dtoCache = CommonServiceFactory.GetService<TournamentManager>().GetDto(_tournament.TournamentMetadata.Id);
        CommonServiceFactory.GetService<TournamentManager>().EnterTournamentDetails(dtoCache);
    }
}
