/*
 * Active binding that is true when the bound int or enum value equals _targetInt, or differs from
 * it when _inverse is set; null and non-primitive values give false.
 */
using UnityEngine;

namespace RentaFen
{
	public class IntEqualActiveBinding : ActiveBinding {
		
		[SerializeField]
		[Tooltip("Int value that this binding is listening for.")]
		private int _targetInt;
		
		public int TargetInt {
			get {
				return _targetInt;
			}
		}
		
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
					return (int)val != _targetInt;
				}
				else {
					return (int)val == _targetInt;
				}
			}
			
			return false;
		}
	}
}
