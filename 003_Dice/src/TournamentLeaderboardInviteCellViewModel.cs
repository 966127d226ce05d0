/*
 * Backs one invite cell in the tournament leaderboard. SetData stores a PlayerEntry and clears the
 * cached sprites when the entry changes, then LoadImages fills the profile picture, vanity frame
 * and level badge. Some of these are set at once and others arrive through async callbacks, each
 * of which raises its own property notification. While a field is still null, its getter returns a
 * default sprite from StaticImages. InviteToTournament sends a single-user invite for the current
 * tournament at most once per instance.
 */
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using Dice.Client;

public class TournamentLeaderboardInviteCellViewModel : ViewModel {
  private PlayerEntry _playerEntry;
  private Sprite _profileImage;
  private Sprite _vanityFrame;
  private Sprite _levelBadge;
  private bool _invitedToTournament = false;

  private int _levelBadgeLevel = 1;
  private Color _badgeTitleColor = Color.black;

  public TournamentLeaderboardInviteCellViewModel() { }

  public override void SetData(object data) {
    // The as cast turns non-PlayerEntry data into null. The entry is compared by reference, so
    // switching to null also clears the cache, and LoadImages then falls back to the level-1
    // badge.
    PlayerEntry entry = data as PlayerEntry;
    if (entry != _playerEntry)
    {
        _profileImage = null;
        _vanityFrame = null;
        _levelBadge = null;
    }
    _playerEntry = entry;
    LoadImages();
    // Raised after LoadImages, so values that LoadImages set synchronously are already in the
    // fields.
    RaisePropertyChanged(null, null);
  }

  private void LoadImages()
  {
      // Each image is fetched only while its field is still null. SetData clears the fields
      // when the entry changes.
      if (_profileImage == null && _playerEntry != null)
      {
          // Only a non-empty Medium picture starts an async fetch. Until its callback runs,
          // _profileImage stays null and UserProfilePicture returns the default sprite. Without a
          // Medium picture, a default picture chosen by UserId is set synchronously.
          if (_playerEntry.Player.UserPicture != null && !string.IsNullOrEmpty(_playerEntry.Player.UserPicture.Medium))
          {
              CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_playerEntry.Player.UserPicture.Medium, true, delegate(Sprite texture) {
                  _profileImage = texture;
                  RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
              });
          }
          else
          {
              _profileImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_playerEntry.Player.UserId);
          }
      }

      if(_vanityFrame == null)
      {
          // A frame key is read only if the equipped items contain a VanityFrames entry. If that
          // entry converts to an empty string, the default frame is assigned synchronously.
          if (_playerEntry != null && _playerEntry.Player.EquippedVanityItems != null && !_playerEntry.Player.EquippedVanityItems.Items.IsNullOrEmpty() && _playerEntry.Player.EquippedVanityItems.Items.ContainsKey("VanityFrames"))
          {
              string key = _playerEntry.Player.EquippedVanityItems.Items["VanityFrames"].ToString();

              if (!string.IsNullOrEmpty(key))
              {
                  CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, delegate(Sprite texture) {
                      _vanityFrame = texture;
                      RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
                  });
              }
              else
              {
                  _vanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
              }
          }

          // Runs for every non-null entry, whichever branch above was taken. Both loads write
          // _vanityFrame, so the callback that finishes last decides the frame.
          if (_playerEntry != null)
          {
              CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_playerEntry.Player.EquippedVanityItems, delegate(Sprite texture) {
                  _vanityFrame = texture;
                  RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
              });
          }
      }

      // The badge, level and colour are always set synchronously. For example, StarLevel 7 gives
      // the level-7 badge, LevelBadgeLevel 7 and the level-7 title colour. A null entry uses level
      // 1.
      if(_levelBadge == null)
      {
          if(_playerEntry != null)
          {
              _levelBadge = CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_playerEntry.Player.StarLevel);
              _levelBadgeLevel = _playerEntry.Player.StarLevel;
              _badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_playerEntry.Player.StarLevel);
          }
          else
          { 
              _levelBadge = CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
              _levelBadgeLevel = 1;
              _badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(1);
          }
          RaisePropertyChanged("UserLevelIcon", UserLevelIcon);
          RaisePropertyChanged("LevelBadgeLevel", LevelBadgeLevel);
          RaisePropertyChanged("BadgeTitleColor", BadgeTitleColor);
      }
      
  }

  public void InviteToTournament() {
    // The flag is set before Invite is called, so repeated taps send nothing more.
    if (_playerEntry != null && !_invitedToTournament)
    {
        _invitedToTournament = true;
        var ids = new System.Collections.Generic.List<int>();
        ids.Add(_playerEntry.Player.UserId);
        
        TournamentManager tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        // The tournament id is read from CurrentTournament when the invite is made, not when the
        // cell was bound.
        tournamentManager.Invite(tournamentManager.CurrentTournament.TournamentMetadata.Id, ids);

        RaisePropertyChanged("InvitedToTournament", InvitedToTournament);
    }
  }

  public bool InvitedToTournament {  get { return _invitedToTournament; } }

  public string UserNameText {
    get {
        if (_playerEntry != null && _playerEntry.Player != null) {
            return _playerEntry.Player.Name;
        }

        // Returned while there is no entry or no Player, for example before the first SetData.
        return Dice.Client.Modules.Localization.LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...", "Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
    }
  }

  public Sprite UserProfilePicture {
    get {
        if (_profileImage != null) {
            return _profileImage;
        }
        return CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
    }
  }

  public Sprite UserVanityFrame {
    get {
        if(_vanityFrame != null)
        {
            return _vanityFrame;
        }
        return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
    }
  }

  public Sprite UserLevelIcon {
    get {
        if (_levelBadge != null) {
            return _levelBadge;
        }
        return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
    }
  }

  /// <summary>
  /// Stays at 1, and BadgeTitleColor stays black, until LoadImages first fills the badge.
  /// </summary>
  public int LevelBadgeLevel {
        get {
            return _levelBadgeLevel;
        }
  }

  public Color BadgeTitleColor {
        get {
            return _badgeTitleColor;
        }
  }

	
}
