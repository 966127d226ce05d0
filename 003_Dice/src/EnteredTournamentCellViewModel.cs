/*
 * Cell for a tournament the player has entered. SetData shows the given DTO at once, then asks the
 * TournamentManager for its DTO; when one arrives, it replaces the stored copy and refreshes the
 * icon and all bindings. The icon is either a built-in default or a sprite downloaded from the
 * tournament's icon URL, and Image is raised both right away and again when the download finishes.
 * Standing compares the player's high score against the first three standings entries, and Update
 * raises the remaining time again every frame.
 */
using System;
using Dice.Client;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client.Modules.Localization;

public class EnteredTournamentCellViewModel : ViewModel
{
    private ClientTournamentDto _tournament;
    private Sprite _tournamentIcon;

    public EnteredTournamentCellViewModel()
    {
    }

    public override void SetData(object data)
    {
        _tournament = data as ClientTournamentDto;

        // A null or non-matching argument skips both the fetch and the icon, so every property
        // returns null.
        if (_tournament != null)
        {
            CommonServiceFactory.GetService<TournamentManager>().GetDto(_tournament.TournamentMetadata.Id, dto =>
                {
                    // A tournament not yet fetched answers at once with no DTO; the fetched one
                    // follows.
                    if (dto == null)
                    {
                        return;
                    }
                    _tournament = dto;
                    SetImages();
                    RaisePropertyChanged();
                });
            // Runs right away with the DTO that was passed in, so the cell has an icon before the
            // fetch answers.
            SetImages();
        }
    }

    /// <summary>
    /// Expects _tournament to be set; SetData calls this only after checking for that.
    /// </summary>
    public void SetImages()
    {
        //only set tournament image, and use default if empty/failed
        if (_tournament.TournamentMetadata == null || _tournament.TournamentMetadata.IconUrl == null)
        {
            StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
            // Only a Premium tournament without an icon URL gets the premium default; missing
            // metadata counts as not premium.
            if (_tournament.TournamentMetadata != null && _tournament.TournamentMetadata.Type == TournamentType.Premium)
            {
                _tournamentIcon = staticImages.DefaultPremiumTournamentIconSprite;
            }
            else
            {
                _tournamentIcon = staticImages.DefaultTournamentIconSprite;
            }
        }
        else
        {
            var textureManager = CommonServiceFactory.GetService<TextureManager>();
            // The callback stores the sprite and raises Image again once the download lands.
            textureManager.GetSpriteAsync(_tournament.TournamentMetadata.IconUrl, texture =>
                {
                    _tournamentIcon = texture;
                    RaisePropertyChanged("Image", Image);
                });
        }

        // Fires at once; on the download path, Image still holds the earlier sprite, or null,
        // until the callback runs.
        RaisePropertyChanged("Image", Image);
    }

    private void Update()
    {
        RaisePropertyChanged("TimeRemaining", TimeRemaining);
    }

    public Sprite Image
    {
        get { return _tournamentIcon != null ? _tournamentIcon : null; }
    }

    public string Title
    {
        get { return (_tournament != null && _tournament.TournamentMetadata != null) ? _tournament.TournamentMetadata.Name : null; }
    }

    public string Standing
    {
        get
        {
            if (_tournament == null ||
                _tournament.Standings == null)
            {
                return null;
            }

            // Standings is read at indices 2, 1 and 0, so it needs at least three entries. The
            // checks run from index 2 down. With a high score of 700 and rank scores of 1000, 800
            // and 500 at indices 0 to 2, 700 is not below 500 but is below 800, which gives "100
            // More Points for Honorable Mention".
            if (_tournament.PlayerData.HighScore != null &&
                _tournament.PlayerData.HighScore < _tournament.Standings[2].RankScore)
            {
                long score = _tournament.PlayerData.HighScore ?? 0;
                score = _tournament.Standings[2].RankScore - score;
                return string.Format(LocalizationManager.GetString("EnteredTournamentStandingHonorable", "{0} More Points \n for Honorable Mention", "Shown on entered tournament cell"), score);
            }

            if (_tournament.PlayerData.HighScore != null &&
                _tournament.PlayerData.HighScore < _tournament.Standings[1].RankScore)
            {
                long score = _tournament.PlayerData.HighScore ?? 0;
                score = _tournament.Standings[1].RankScore - score;
                return string.Format(LocalizationManager.GetString("EnteredTournamentStandingHonorable", "{0} More Points \n for Honorable Mention", "Shown on entered tournament cell"), score);
            }

            if (_tournament.PlayerData.HighScore != null &&
                _tournament.PlayerData.HighScore < _tournament.Standings[0].RankScore)
            {
                long score = _tournament.PlayerData.HighScore ?? 0;
                score = _tournament.Standings[0].RankScore - score;
                return string.Format(LocalizationManager.GetString("EnteredTournamentStandingGrandPrize", "{0} More Points \n for Grand Prize", "Shown on entered tournament cell"), score);
            }

            // Reached when there is no high score or when it meets the score at index 0.
            return LocalizationManager.GetString("EnteredTournamentStandingsWinning", "You're winning!", "Shown on entered tournament cell");
        }
    }

    public string TimeRemaining
    {
        get
        {
            if (_tournament == null ||
                _tournament.TournamentMetadata == null ||
                _tournament.TournamentMetadata.End == null)
            {
                return null;
            }

            TimeSpan endsIn = _tournament.TournamentMetadata.End.Value - NetworkService.ApproximateServerTime;

            return string.Format(LocalizationManager.GetString("ResultsEndTimer", "Results in: {0}", "Timer shown on entered tournament cell"), endsIn.FriendlyText(0));
        }
    }

    public void EnterTournament()
    {
        // Passes EnteredTourneyCell as the start context for the entry.
        CommonServiceFactory.GetService<TournamentManager>().EnterTournament(_tournament.TournamentMetadata.Id, StartContext.EnteredTourneyCell);
    }
}
