/*
 * Input implementation with no live input: it always reports the pointer up and at the origin.
 */
using UnityEngine;

namespace RentaFen {
	
	public class StubMojoInput : IMojoInput {

		#region IInput implementation

		public bool IsPointerDown {
			get {return false;}
		}
		

		public Vector2 PointerPos {
			get {return Vector2.zero;}
		}
		
		#endregion
	}
}
