using System;
using UnityEngine;

namespace TorneVik.Common
{
	/// <summary>
	/// A component, such as a manager, that tells listeners by name which of its properties changed.
	/// </summary>
	public class PropertyNotifyingMonoBehaviour : MonoBehaviour
	{
		public event Action<string> OnPropertyChanged;

		/// <summary>
		/// Without a name, listeners learn that something changed without being told what.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName = null)
		{
			if (OnPropertyChanged != null)
			{
				OnPropertyChanged(propertyName);
			}
		}
	}
}
