/*
 * A list-cell view model for one tournament on the main menu. SetData stores the
 * ClientTournamentDto, and the text properties read its metadata for the name, the description and
 * a countdown to its end measured against approximate server time.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class TournamentMainMenuCellViewModel : ViewModel 
{
    private ClientTournamentDto _tournament;
    
    private Sprite _tournamentAvatar;
    private Sprite _sideImage;

    /// <summary>
    /// The direct cast throws if data is not a ClientTournamentDto; null leaves the cell showing
    /// empty text.
    /// </summary>
    public override void SetData (object data)
    {
        _tournament = (ClientTournamentDto)data;
    }

    public string TournamentName
    {
        get { return _tournament == null ? string.Empty : _tournament.TournamentMetadata.Name;  }
    }

    public string SubText
    {
        get { return _tournament == null ? string.Empty : _tournament.TournamentMetadata.Description;  }
    }

    public string TimeRemaining
    {
        get 
        {
            // Empty when there is no end time; otherwise an end 90 minutes away gives a 01:30:00
            // span, which is passed to FriendlyText.
            var retVal = string.Empty;
            if (_tournament != null && _tournament.TournamentMetadata != null)
            {
                if(_tournament.TournamentMetadata.End.HasValue)
                {
                    var countdown = _tournament.TournamentMetadata.End.Value - NetworkService.ApproximateServerTime;
                    retVal = string.Format(LocalizationManager.GetString("TournamentEndsIn", "Ends In: {0}", "Shown on tournament main menu cells."), countdown.FriendlyText());
                }
            }
            return retVal;
        }
    }
    
    public Sprite TournamentAvatar
    {
        get { return _tournamentAvatar; }
    }

    public Sprite SideImage
    {
        get { return _sideImage; }
    }

    public void OpenTournament()
    {
    }
}
