using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// the play/pass icon underneath a player avatar/profile pick 
/// </summary>
[RequireComponent (typeof (ChangeAlphaWithDragDistance))]
public class PlayerAvatarPlayPassIcon : MonoBehaviour 
{
	public Image Background;
	public Image Icon;
	public Sprite PlayBackgroundSprite, PassBackgroundSprite;
	public Sprite PlayIconSprite, PassIconSprite;

	// for current closest target list
	private Transform PlayTarget;
	private Transform PassTarget;

	private void Start() {
        var vm = GetComponentInParent<SuggestedUsersViewModel>();
        // Without a SuggestedUsersViewModel ancestor, the targets stay unset.
        if(vm != null)
        {
            var ccac = GetComponent<ChangeAlphaWithDragDistance>();
            ccac.Targets = new Transform[] { vm.PlayButton, vm.PassButton };
            PlayTarget = vm.PlayButton; PassTarget = vm.PassButton;
        }
	}

	/// <summary>
	/// updates current icon play/pass visual based on closest target that drag occurred towards
	/// </summary>
	/// <param name="transform">Transform.</param>
	public void OnClosestTargetDidChange(Transform transform) {
		// Any transform other than the play target, including an unknown one, shows the pass
		// sprites.
		Background.sprite = transform == PlayTarget ? PlayBackgroundSprite : PassBackgroundSprite;
		Icon.sprite = transform == PlayTarget ? PlayIconSprite : PassIconSprite;
	}
}
