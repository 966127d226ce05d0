/*
 * Closes the header's overflow menu when the user taps outside it. LateUpdate watches for the
 * first touch to begin and checks whether it falls outside both this menu and the menu button.
 * When the menu is visible, it is hidden through HeaderViewModel. The segue handlers turn the
 * CanvasGroup's interactability off and on, so taps during a transition are ignored.
 */
using Dice.Client;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class OverflowMenuViewModel : ViewModel {

	private CanvasGroup _canvasGroup;
	private HeaderViewModel _headerView;

	public GameObject _overflowMenuButton;

	protected override void Start()
	{
		base.Start();
		_canvasGroup = GetComponent<CanvasGroup>();
		_headerView = CommonServiceFactory.GetService<HeaderViewModel>();
	}

	public override void HandleSegueBegin()
	{
		base.HandleSegueBegin();

		if (_canvasGroup != null)
		{
			_canvasGroup.interactable = false;
		}
	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();

		if (_canvasGroup != null)
		{
			_canvasGroup.interactable = true;
		}
	}

	protected override void LateUpdate()
	{
		// Only touch 0, and only at the moment it begins, is checked, so a drag does not close the
		// menu.
		if (_canvasGroup.interactable && Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				CheckTouch(Input.GetTouch(0).position);
			}
		}

		base.LateUpdate();
	}

	private void CheckTouch(Vector3 pos)
	{
		// Taps on the menu itself or on its button leave the menu state alone.
		if (!RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), pos, Camera.main) &&
		    !RectTransformUtility.RectangleContainsScreenPoint(_overflowMenuButton.GetComponent<RectTransform>(), pos, Camera.main))
		{
			if (_headerView != null && _headerView.IsOverflowMenuVisible)
			{
				_headerView.IsOverflowMenuVisible = false;
			}
		}
	}
}
