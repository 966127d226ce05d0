using System.Collections;
using UnityEngine;

namespace RentaFen {
    public class MojoApplication : MonoBehaviour, IMojoApplication {

    	private static MojoApplication instance;
    	private IActivator activator;
    	private ISegueManager segueManager;
    	private IToaster toaster;
    	private IMojoInput input;
    	private static bool isDestroyed;

        // Use this for initialization
        void Awake()
        {
            // A later MojoApplication replaces any earlier one as the instance.
            instance = this;
    		Init();
        }
    	
		/// <summary>
		/// Once any MojoApplication is destroyed, every later read returns a new stub rather than
		/// null or a destroyed object.
		/// </summary>
		public static IMojoApplication Instance {
			get {
				//handles the scenario where the app is quitting and the MojoApplication
				//is destroyed
				if (isDestroyed)
					return new StubMojoApplication();

				if (instance == null)
				{
					instance = FindObjectOfType<MojoApplication>();
					if (instance == null)
					{
						// Creating the GameObject with its components runs Awake at once, so Init
						// runs twice. That is harmless because Init only adds components that are
						// missing.
						instance = new GameObject("MojoApplication", new System.Type[] {
							typeof(MojoApplication),
							typeof(Activator),
							typeof(Toaster),
							typeof(SegueManager),
							typeof(MojoInput)
						}).GetComponent<MojoApplication>();
					}
					instance.Init();
				}

				return instance;
			}
		}

		/// <summary>
		/// Starts a coroutine on the MojoApplication object, which will continue running regardless of state changes
		/// within the portable code (i.e., even when new screens transition on and off)
		/// </summary>
		public static Coroutine StartApplicationCoroutine(IEnumerator routine)
		{
			// Uses the static field directly, so an instance must already exist, either through
			// Awake or through Instance.
			return instance.StartCoroutine(routine);
		}

		public static void StopApplicationCoroutine(Coroutine routine)
		{
			instance.StopCoroutine(routine);
		}
		     
		public static bool IsActive {
			get {
				// Unity's null check also treats a destroyed instance as null. This never creates
				// an instance.
				return instance != null;
			}
		}
	
		public IActivator Activator {
			get { return activator; }
		}

		public IToaster Toaster {
			get { return toaster; }
		}

		public IMojoInput Input {
			get { return input; }
		}

		public ISegueManager SegueManager {
			get { return segueManager; }
		}

		public void Init() {
			activator = GetComponent<Activator>();
			if (activator == null) {
				activator = gameObject.AddComponent<Activator>();
			}
			toaster = GetComponent<Toaster>();
			if (toaster == null) {
				toaster = gameObject.AddComponent<Toaster>();
			}
			
			segueManager = GetComponent<SegueManager>();
			if (segueManager == null)
			{
				segueManager = gameObject.AddComponent<SegueManager>();
			}

			input = GetComponent<MojoInput>();
			if (input == null) {
				input = gameObject.AddComponent<MojoInput>();
			}

			// Keeps the host and its coroutines alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}

		void OnDestroy() {
			isDestroyed = true;
		}

		/// <summary>
		/// Schedules an unload of all unused assets in the application, deferring the actual unloading until a Unity frame update
		/// This method should be used in situations where we've just completed some bit of work which released
		/// assets without destroying them, though we want to explicitly unload them anyway to save memory.
		/// We must be sure to defer the actual execution of the command until Unity has had time to unreference
		/// the orphaned objects.
		/// </summary>
		public static void ScheduleUnloadResources()
		{
			MojoApplication.StartApplicationCoroutine(UnloadResourcesDeferred());
		}

		static System.Collections.IEnumerator UnloadResourcesDeferred()
		{
			//Signal intent to unload resources.
			//We need to let the operating system clean up and be sure everything is free before
			//we call unload and try to clear any orphaned assets
			yield return null;
			Resources.UnloadUnusedAssets();
		}
    }
}
