using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

namespace Dice.Client
{
	/// <summary>
	/// Use to dynamically layout a GridLayoutGroup based on the provided constraint's width or height
	/// </summary>
	[RequireComponent( typeof( GridLayoutGroup ) )]
	[ExecuteInEditMode]
	public class DynamicGrid : MonoBehaviour
	{
		private RectTransform _rectTransform;
		private GridLayoutGroup _grid;
		private Rect _previousRect = new Rect();

		void Start()
		{
			_rectTransform = GetComponent<RectTransform>();
			_grid = GetComponent<GridLayoutGroup>();
		}

		void LateUpdate()
		{
			// Recomputes only when the rect size changes. A change in child count alone does not
			// trigger it.
			if( !Mathf.Approximately( _rectTransform.rect.width, _previousRect.width ) || !Mathf.Approximately( _rectTransform.rect.height, _previousRect.height ) )
			{
				switch( _grid.constraint )
				{
				case GridLayoutGroup.Constraint.FixedColumnCount:
					// For example, a 300x200 rect with 6 active children in 3 columns gives
					// 100x100 cells. Rows round up, so 7 children count as 3 rows.
					_grid.cellSize = new Vector2( _rectTransform.rect.width / _grid.constraintCount, _rectTransform.rect.height / Mathf.Max( 1, ( transform.ActiveChildCount() + _grid.constraintCount - 1 ) / _grid.constraintCount ) );
					break;
				case GridLayoutGroup.Constraint.FixedRowCount:
					_grid.cellSize = new Vector2( _rectTransform.rect.width / Mathf.Max( 1, ( transform.ActiveChildCount() + _grid.constraintCount - 1 ) / _grid.constraintCount ), _rectTransform.rect.height / _grid.constraintCount );
					break;
				}

				// Also runs in the editor because of ExecuteInEditMode.
				_previousRect = _rectTransform.rect;
			}
		}
	}
}
