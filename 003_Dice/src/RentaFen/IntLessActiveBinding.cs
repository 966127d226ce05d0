/*
 * Active binding that is true when the bound int or enum value is below _targetInt, or at least
 * _targetInt when _inverse is set; null and non-primitive values give false.
 */
using UnityEngine;

namespace RentaFen
{
	public class IntLessActiveBinding : ActiveBinding {

		[Tooltip("Int value that this binding is listening for.")]
		[SerializeField]
		private int _targetInt;
		
		protected override bool ConvertValue( object val )
		{
			
			if (val != null && val.GetType().IsEnum)
			{
				val = (int)val;
			}
			if (val == null)
			{
				return false;
			}
			
			if (val.GetType().IsPrimitive)
			{
				if( _inverse ) {
					return (int)val >= _targetInt;
				}
				else {
					return (int)val < _targetInt;
				}
				
			}
			
			return false;
		}
	}
}
