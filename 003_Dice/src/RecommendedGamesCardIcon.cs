/*
 * Switches a recommended-games card's background, icon and label between play and later styles,
 * depending on which button the card is dragged closest to. Start passes the parent view model's
 * play and pass button transforms as targets to the required ChangeAlphaWithDragDistance.
 * OnClosestTargetDidChange then compares the transform it receives against them.
 */
using Dice.Client.Modules.Localization;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(ChangeAlphaWithDragDistance))]
public class RecommendedGamesCardIcon : MonoBehaviour
{
    public Image Background;
    public Image Icon;

    public Sprite PlayBackgroundSprite;
    public Sprite PassBackgroundSprite;
    public Sprite PlayIconSprite;
    public Sprite PassIconSprite;

    public TMPro.TextMeshProUGUI IconTextMesh;

    private Transform _playTarget;
    private Transform _passTarget;

    private void Start()
    {
        var modelInParent = GetComponentInParent<RecommendedGamesModuleViewModel>();
        if (modelInParent != null)
        {
            var changeAlphaWithDragDistance = GetComponent<ChangeAlphaWithDragDistance>();
            _playTarget = modelInParent.PlayButtonTransform;
            _passTarget = modelInParent.PassButtonTransform;

            changeAlphaWithDragDistance.Targets = new[] { _playTarget, _passTarget };
        }
    }

    public void OnClosestTargetDidChange(Transform transform)
    {
        // Any transform other than the play target picks the pass styling and the upper-cased
        // localized Later text. If no parent view model was found, both targets are null, so a
        // null argument picks play.
        Background.sprite = transform == _playTarget ? PlayBackgroundSprite : PassBackgroundSprite;
        Icon.sprite = transform == _playTarget ? PlayIconSprite : PassIconSprite;
        IconTextMesh.text = transform == _playTarget ? LocalizationManager.GetString("Play", "Play", "Play button text in recommended games card").ToUpper() : LocalizationManager.GetString("RecommendedGamesCardLater", "Later", "Later button text in recommended games card").ToUpper();
    }
}
