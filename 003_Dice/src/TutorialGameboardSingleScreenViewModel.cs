/*
 * A tutorial gameboard that never scrolls and marks score cells through the shared
 * HighlighterViewModel. ShadeEntireBoard clears any highlight and shows the full shade. Setting
 * the upper or the lower shade hides the full shade, and the category is highlighted only once
 * both have been set since the last ClearShades. Skip clears the highlight before the base skip
 * runs.
 */
using RentaFen;
using Dice.Client;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class TutorialGameboardSingleScreenViewModel : TutorialGameboardViewModel
{
	private bool _isUpperShadeSet = false;
	private bool _isLowerShadeSet = false;

	public TutorialGameboardSingleScreenViewModel()
	{}

	protected override bool IsScrollable
	{
		get { return false; }
	} 

	public override void HighlightRollCategory(RollCategory scoreCategory) {
        RectTransform targetRect = GetRectTransformOfScoreCell(scoreCategory);
		CommonServiceFactory.GetService<HighlighterViewModel>().Highlight(targetRect);
	}

	public override void ShadeEntireBoard() {
		CommonServiceFactory.GetService<HighlighterViewModel>().Clear();
		TotalShadeArea.gameObject.SetActive(true);
	}
	
	public override void ClearShades() {
		CommonServiceFactory.GetService<HighlighterViewModel>().Clear();
		TotalShadeArea.gameObject.SetActive(false);
		// Resets both flags, so a new highlight needs both shade calls again.
		_isUpperShadeSet = _isLowerShadeSet = false;
	}

	/// <summary>
	/// Sets the upper gameboard shade.
	/// </summary>
	/// <param name="scoreCategory">The category highlighted once both shades are set.</param>
	public override void SetUpperShadeRollCategory(RollCategory scoreCategory) {
		TotalShadeArea.gameObject.SetActive(false);
		_isUpperShadeSet = true;

		if (_isUpperShadeSet && _isLowerShadeSet)
		{
			HighlightRollCategory(scoreCategory);
		}
	}

	/// <summary>
	/// Sets the lower gameboard shade.
	/// </summary>
	/// <param name="scoreCategory">The category highlighted once both shades are set.</param>
	public override void SetLowerShadeRollCategory(RollCategory scoreCategory) {
		TotalShadeArea.gameObject.SetActive(false);
		_isLowerShadeSet = true;

		if (_isUpperShadeSet && _isLowerShadeSet)
		{
			HighlightRollCategory(scoreCategory);
		}
	}

	public override void Skip() {
		CommonServiceFactory.GetService<HighlighterViewModel>().Clear();
		base.Skip();
	}

}
