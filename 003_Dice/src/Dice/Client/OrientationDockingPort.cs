using UnityEngine;

namespace Dice.Client
{
	/// <summary>
	/// used to mark a gameobject as a docking port for an OrientationDocker
	/// </summary>
	public class OrientationDockingPort : MonoBehaviour 
	{
		/// <summary>
		/// this corresponds with OrientationDocker._dockingPortName, OrientationDocker will dock with this object
		/// </summary>
		[SerializeField]
		private string _dockingPortName; 

		/// <summary>
		/// A docker picks the port whose flag matches the current orientation.
		/// </summary>
		[SerializeField]
		private bool _isLandscape;

		public string DockingPortName { get { return _dockingPortName; } }
		public bool IsLandscape { get { return _isLandscape; } }
	}
}
