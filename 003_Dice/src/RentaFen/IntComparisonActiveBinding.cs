/*
 * Active binding that compares a bound primitive value with _targetInt by the selected
 * ComparisonType and negates the outcome when _inverse is set; null and non-primitive values,
 * enums included, return false without inversion.
 */
using UnityEngine;

namespace RentaFen
{
	public class IntComparisonActiveBinding : ActiveBinding {
		public enum ComparisonType{
			Equal,
			LessThan,
			GreaterThan,
			LessThanOrEqual,
			GreaterThanOrEqual
		}

		[SerializeField]
		[Tooltip("Int value that this binding is listening for.")]
		private int _targetInt;
		[SerializeField]
		[Tooltip("How to compare the property int to the target int.")]
		private ComparisonType comparison;
		protected override bool ConvertValue( object val )
		{
			if (val == null)
			{
				return false;
			}

			if (val.GetType().IsPrimitive)
			{
				var predicate = false;
				switch (comparison)
				{
				case ComparisonType.Equal:
					predicate = ((int) val == _targetInt);
					break;
				case ComparisonType.LessThan:
					predicate = ((int) val < _targetInt);
					break;
				case ComparisonType.GreaterThan:
					predicate = ((int) val > _targetInt);
					break;
				case ComparisonType.LessThanOrEqual:
					predicate = ((int)val <= _targetInt);
					break;
				case ComparisonType.GreaterThanOrEqual:
					predicate = ((int)val >= _targetInt);
					break;
				}
				// For example LessThan with value 5 and target 5 gives false, then true when
				// inverted.
				return _inverse ? !predicate : predicate;
			}

			return false;
		}
	}
}
