/*
 * Drives one swipeable suggested-user card that shows the user's profile picture, level badge and
 * equipped vanity frame. It reports through PassFadeOutAnimationCompleteEvent whether the card was
 * played or passed. SetData loads the picture at once when the card is active; otherwise it marks
 * the load pending so OnEnable starts the coroutine, since Unity coroutines need an active object.
 * Once a parent segue and a fade animation have both happened, Update treats the card leaving the
 * right screen edge as a play and the left edge as a pass. Replaced picture textures are released
 * through the TextureManager.
 */
using UnityEngine;
using UnityEngine.UI;

using RentaFen;

using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using Dice.Client;



public class SuggestedUserViewModel : ViewModel
{
	private Sprite _profilePicture;
	private Sprite _userVanityFrame;
	private SuggestedUser _suggestedUser;
	private TextureManager _textureManager;
	/// <summary>
	/// The default picture is static and shared by all cards. The per-user default used when a
	/// user has no picture is kept per card.
	/// </summary>
	private static Sprite _defaultProfilePicture;
	private Sprite _userDefaultProfilePicture;
	/// <summary>
	/// Set when data arrives while the card is inactive, and consumed by OnEnable.
	/// </summary>
	private bool _loadImagePending;
	
	[SerializeField]
	private Animator _fadeOutAnimator;

	/// <summary>
	/// Published with IsPlay true for a play and false for a pass.
	/// </summary>
	public class PassFadeOutAnimationCompleteEvent : IDomainEvent
	{
		public bool IsPlay;
	}
	
	private bool _wasPlay;
	
	private int _opponentLevel;

	public SuggestedUserViewModel()
	{
		
	}

	public override void SetData (object data)
	{
		base.SetData (data);

		if (_defaultProfilePicture == null)
		{
			_defaultProfilePicture = CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
		}

		_textureManager = CommonServiceFactory.GetService<TextureManager>();
		SuggestedUser oldSuggestedUser = data as SuggestedUser;
		// Reloads only when a different user object arrives; the same instance keeps its picture.
		// Data that is not a SuggestedUser becomes null and loads nothing.
		if (oldSuggestedUser != _suggestedUser)
		{
			_suggestedUser = data as SuggestedUser;
			if (_suggestedUser != null)
			{
				if(gameObject.activeInHierarchy)
				{
					LoadImage();
				}
				else
				{
					_loadImagePending = true;
				}
			}
		}

		// The level is recomputed on every SetData and falls back to 0 when there is no user.
		_opponentLevel = _suggestedUser != null ? _suggestedUser.StarLevel : 0;
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		if (_loadImagePending && _suggestedUser != null)
		{
			_loadImagePending = false;

			if(!string.IsNullOrEmpty(_suggestedUser.PictureLarge))
			{
				StartCoroutine(_textureManager.GetSprite(_suggestedUser.PictureLarge, true, (tex) => {
					ProfilePicture = tex;
				}));
			}
			else
			{
				Sprite userDefault = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_suggestedUser.Id);
				ProfilePicture = userDefault;
				_userDefaultProfilePicture = userDefault;
			}
		}

		// The frame is reset to the default on every enable, then replaced asynchronously if the
		// user has one equipped.
		_userVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
		RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
		LoadVanityFrame();

		_hasExited = false;
		// A value of -1 keeps Update idle until HandleParentSegueComplete records the entry frame.
		_entryFrameCount = -1;
	}

	private int _entryFrameCount;

	private bool _hasExited;
	private bool _playedAnimation;

	private void Update ()
	{
		// Checks start more than 10 frames after the segue and only after PlayFadeOutAnimation has
		// run. With the entry at frame 100, the first check is at frame 111. _hasExited makes the
		// event fire at most once per enable.
		if (!_hasExited && _entryFrameCount > 0 && Time.frameCount > _entryFrameCount + 10 && _playedAnimation)
		{
			Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
			// Viewport x runs from 0 at the left screen edge to 1 at the right, so x >= 1 means
			// the card has passed the right edge.
			Vector3 point = Camera.main.ScreenToViewportPoint(screenPoint);
			
			if (point.x >= 1)
			{
				_hasExited = true;
				_wasPlay = true;
				// The drag is ended before the result is published.
				GetComponent<Drag>().ForceEndDrag();
				OnPassFadeAnimationComplete();
			}
			else if (point.x < 0)
			{
				_hasExited = true;
				_wasPlay = false;
				GetComponent<Drag>().ForceEndDrag();
				OnPassFadeAnimationComplete();
			}
		}
	}

	public void HandleParentSegueComplete ()
	{
		_entryFrameCount = Time.frameCount;
	}

	private void OnDisable ()
	{
		_fadeOutAnimator.SetTrigger("Reset");
	}

	private void LoadImage ()
	{
		if(!string.IsNullOrEmpty(_suggestedUser.PictureLarge))
		{
			StartCoroutine(_textureManager.GetSprite(_suggestedUser.PictureLarge, true, (tex) => {
				ProfilePicture = tex;
			}));
		}
		else
		{
			Sprite userDefault = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_suggestedUser.Id);
			ProfilePicture = userDefault;
			_userDefaultProfilePicture = userDefault;
		}

		LoadVanityFrame();
	}
	
	private void LoadVanityFrame ()
	{
		// Loads only when the user has equipped items with a non-empty vanity frame key. A null
		// sprite from the loader keeps the current frame.
		if(_suggestedUser != null && _suggestedUser.EquippedVanityItems != null && !string.IsNullOrEmpty(_suggestedUser.EquippedVanityItems.GetCommodityKeyForVanityFrame()))
		{
			CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_suggestedUser.EquippedVanityItems, (texture) =>
			{
				if(texture != null)
				{
					_userVanityFrame = texture;
					RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
				}
			});
		}
	}

	public Sprite UserVanityFrame
	{
		get{
			return _userVanityFrame;
		}
	}

	public SuggestedUser SuggestedUser
	{
		get
		{
			return _suggestedUser;
		}
	}
	
	public Sprite ProfilePicture
	{
		get{
			return _profilePicture;
		}

		set{
			Sprite oldSprite = _profilePicture;
			_profilePicture = value;

			RaisePropertyChanged("ProfilePicture", ProfilePicture);

			// The old texture is released only after bindings have the new sprite. The shared
			// default pictures are never released.
			if (oldSprite != null && oldSprite != _defaultProfilePicture && oldSprite != _userDefaultProfilePicture)
			{
				_textureManager.ReleaseTexture (oldSprite.texture);
			}
		}
	}

	public string Name
	{
		get{
			return _suggestedUser == null? string.Empty : _suggestedUser.DisplayName;
		}
	}

	public Sprite LevelImage
	{
		get
		{
			// The badge image and the title color below both derive from the level set in SetData.
			return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite (_opponentLevel);
		}
	}

	public int Level
	{
		get 
		{
			return _opponentLevel;
		}
	}
	
	public Color BadgeTitleColor
	{
		get
		{
			return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel (_opponentLevel);
		}
	}
	
	public void PlayFadeOutAnimation (bool isPlay)
	{
		// Marks that a fade was triggered, which Update requires before it checks the screen
		// edges. It also stores the choice for the completion event.
		_playedAnimation = true;
		_wasPlay = isPlay;
		_fadeOutAnimator.SetTrigger(isPlay? "PlayFadeOut" : "PassFadeOut");
	}

	public void OnPassFadeAnimationComplete ()
	{
		// Reports _wasPlay, which is set either by PlayFadeOutAnimation or by Update from the side
		// the card left through.
		DomainEvents.Raise(new PassFadeOutAnimationCompleteEvent{ IsPlay = _wasPlay });
	}
}
