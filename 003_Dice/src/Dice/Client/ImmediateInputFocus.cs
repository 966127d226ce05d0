using System.Collections;
using UnityEngine;
using Dice.Client;
using RentaFen;
using UnityEngine.UI;

namespace Dice.Client
{
	/// <summary>
	/// Sets the input to focus only if it isn't already focused.
	/// </summary>
	[RequireComponent(typeof(InputField))]
	public class ImmediateInputFocus : MonoBehaviour
	{
		/// <summary> Coroutine for setting the input's focus. </summary>
		private IEnumerator Focus ()
		{
			//Wait until the next frame to focus, in case the canvas hasn't been updated since the last enable.
			yield return null;
			
			// Looked up after a one-frame wait, so the focus starts only once any transition has
			// begun.
			var vm = GetComponentInParent<ViewModel>();
			if(vm != null){
				// Waits until the enclosing view model finishes its transition, so focus isn't
				// taken partway through it.
				yield return new WaitWhile(()=>{ return vm.IsTransitioning; });
			}
			
			GetComponent<InputField>().ActivateInputField();
		}
		
		/// <summary>
		/// OnEnable for per-frame-active objects.
		/// </summary>
		private void OnEnable ()
		{
			if (isActiveAndEnabled)
			{
				StartCoroutine(Focus());
			}
		}
	}
}
