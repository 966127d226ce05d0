/*
 * Shared base for end-of-turn promos that suggest a single opponent. It derives the opponent's
 * name, level, badge image, title colour, picture and vanity frame from the chosen SuggestedUser.
 * OnEnable makes sure the services are present, then calls the virtual GetMatchUser so a subclass
 * can pick the user and call LoadImages. LoadImages sets default sprites first and swaps in the
 * downloaded ones from callbacks. IsLoading is a notifying flag that subclasses use to block
 * repeated play taps.
 */
using Dice.Client;
using Dice.Client.Modules.Game;
using TorneVik.Common;
using RentaFen;

using TorneVik.Dice.Common;
using UnityEngine;

public class EndOfTurnBaseMatchViewModel : ViewModel
{
	/// <summary>
	/// Written through the MatchUser setter; subclasses also read the field directly.
	/// </summary>
	protected SuggestedUser _matchUser;
	protected SuggestedUsersManager _suggestedUsersManager;
	protected StaticImages _staticImages;

	private bool _isLoading;
	private Sprite _opponentProfilePicture;
	protected Sprite _opponentVanityFrame;
	
	public EndOfTurnBaseMatchViewModel()
	{
	}

	protected override void Start()
	{
		base.Start();
		_staticImages = CommonServiceFactory.GetService<StaticImages>();
		_suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Unity runs OnEnable before Start on the first activation, so both services are fetched
		// here as well. GetMatchUser below needs _suggestedUsersManager.
		if (_staticImages == null)
		{
			_staticImages = CommonServiceFactory.GetService<StaticImages>();
		}
		if (_suggestedUsersManager == null)
		{
			_suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
		}
		GetMatchUser();
	}

	/// <summary>
	/// Empty in the base, so the opponent stays unset unless a subclass overrides this.
	/// </summary>
	protected virtual void GetMatchUser()
	{

	}

	protected void LoadImages()
	{
		StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
		// The default picture is set and raised first, so the view drops the previous opponent's
		// picture while the new one downloads.
		_opponentProfilePicture = staticImages.AlternateProfilePictureSprite;
		RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
		if (_matchUser != null && string.IsNullOrEmpty(_matchUser.PictureMedium) == false)
		{
			// Downloads only when the user has a medium picture path. The callback then replaces
			// the default picture.
			RentaFen.MojoApplication.StartApplicationCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_matchUser.PictureMedium, true, (Sprite texture) =>
			{
				_opponentProfilePicture = texture;
				RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
			}));
		}

		// The vanity frame follows the same pattern: a default first, then the loaded frame from
		// the callback.
		_opponentVanityFrame = staticImages.DefaultVanityFrameSprite;
		RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);

		if (_matchUser != null)
		{
			CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_matchUser.EquippedVanityItems, (Sprite texture) =>
			{
				_opponentVanityFrame = texture;
				RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
			});
		}
	}

	public SuggestedUser MatchUser
	{
		get { return _matchUser; }
		set
		{
			_matchUser = value;
			// Setting null stores it without raising a change.
			if (_matchUser != null)
			{
				RaisePropertyChanged();
			}
		}
	}
	public Sprite OpponentLevelImage
	{
		// Null when there is no user or no StaticImages.
		get { return MatchUser == null || _staticImages == null ? null : _staticImages.LevelBadgeImageSprite(MatchUser.StarLevel); }
	}

	public Sprite OpponentProfilePicture
	{
		get { return _opponentProfilePicture; }
		protected set
		{
			_opponentProfilePicture = value;
			RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
		}
	}

	public Sprite OpponentVanityFrame
	{
		get { return _opponentVanityFrame; }
	}
	public int OpponentLevel
	{
		// Defaults to level 1 when no user is set.
		get { return MatchUser == null ? 1 : MatchUser.StarLevel; }
	}
	public Color OpponentBadgeTitleColor
	{
		// Defaults to black when there is no user or no StaticImages.
		get { return MatchUser == null || _staticImages == null ? Color.black : _staticImages.GetBadgeTitleColorForLevel(MatchUser.StarLevel); }
	}
	public string OpponentName
	{
		get { return MatchUser == null ? null : MatchUser.DisplayName; }
	}

	public bool IsLoading
	{
		get { return _isLoading; }
		set
		{
			_isLoading = value;
			RaisePropertyChanged("IsLoading", IsLoading);
		}
	}
}
