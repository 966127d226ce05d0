using System.Collections;
using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// Stands for the MojoApplication once it has been destroyed while the app quits: it has no
	/// services but input that reports no pointer, and starts no coroutines.
	/// </summary>
	public class StubMojoApplication : IMojoApplication {

		private IMojoInput input = new StubMojoInput();

		public IActivator Activator {
			get { return null; }
		}

		public IToaster Toaster {
			get { return null; }
		}

		public IMojoInput Input {
			get { return input; }
		}

		public ISegueManager SegueManager {
			get { return null; }
		}

		public GameObject gameObject {
			get { return null; }
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return null;
		}
	}
}
