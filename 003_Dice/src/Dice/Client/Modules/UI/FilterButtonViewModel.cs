/*
 * Filter toggle button that holds an unselected, selected or disabled state and maps it to one of
 * three serialized title colours. On tap it flips selection when allowed, then sends
 * FilterBuddyList upward with itself as the argument.
 */
using UnityEngine;
using RentaFen;

namespace Dice.Client.Modules.UI
{
	public class FilterButtonViewModel : ViewModel
	{
		[SerializeField]
		private Color _buttonTitleColor;
		[SerializeField]
		private Color _buttonTitleDisabledColor;
		[SerializeField]
		private Color _buttonTitleSelectedColor;
		[SerializeField]
		private bool _canStaySelected;
		enum FilterButtonState
		{
			/// <summary>
			/// Numbering starts at 1, so the zero default before Start falls to the colour switch's
			/// default branch and shows the normal colour.
			/// </summary>
			Unselected =1,
			Selected,
			Disabled
		}
		
		private FilterButtonState _buttonState;
		private string _filterName;
		private string _buttonTitle;
		
		protected override void Start()
		{
			base.Start();
			_buttonState = FilterButtonState.Unselected;
			RaiseAllPropertiesChanged();
		}
		
		public void DisableButton()
		{
			// Sets the state without raising any property change itself.
			_buttonState = FilterButtonState.Disabled;
		}
		public string ButtonTitle
		{
			get
			{
				return _buttonTitle;
			}
			set
			{
				_buttonTitle = value;
				RaisePropertyChanged("ButtonTitle", ButtonTitle);
			}
		}
		
		public Color ButtonTitleColor
		{
			get
			{
				switch(_buttonState)
				{
					case FilterButtonState.Unselected:
						return _buttonTitleColor;
					case FilterButtonState.Selected:
						return _buttonTitleSelectedColor;
					case FilterButtonState.Disabled:
						return _buttonTitleDisabledColor;
					default:
						return _buttonTitleColor;
				}
			}
		}
		
		public bool ButtonSelected
		{
			get
			{
				return _buttonState == FilterButtonState.Selected;
			}
		}
		
		public void TappedButton()
		{
			// Without _canStaySelected the state never changes, but the message upward is still
			// sent on every tap.
			if(_canStaySelected)
			{
				_buttonState = (_buttonState == FilterButtonState.Selected) ? FilterButtonState.Unselected : FilterButtonState.Selected;
				RaisePropertyChanged("ButtonTitleColor", ButtonTitleColor);
				RaisePropertyChanged("ButtonSelected", ButtonSelected);
			}
			SendMessageUpwards("FilterBuddyList", this);
		}
	
		public string FilterName
		{
			get{ return _filterName;} 
			set
			{
				_filterName = value;
				RaiseAllPropertiesChanged();
			}
		}
	}
}
