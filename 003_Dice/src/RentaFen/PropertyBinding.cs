using System;
using System.Reflection;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// Shows a property of the nearest parent ViewModel that has it: ReceiveValue gets the value at
	/// Start and again each time that ViewModel raises the property's change.
	/// </summary>
	public class PropertyBinding : MonoBehaviour, IBinding
	{
		public string propertyName;

		protected ViewModel viewModel;
		private PropertyInfo propInfo;
		private Action<string, object> listener;

		protected virtual void Start()
		{
			if (viewModel == null)
			{
				Bind();
			}

			if (viewModel != null)
			{
				ReceiveValue(GetValue());
			}
		}

		protected virtual void OnDestroy()
		{
			if (viewModel != null)
			{
				viewModel.RemoveOnPropertyChangedListener(listener);
			}
		}

		/// <summary>
		/// Parents are tried nearest first, inactive ones included. Unless seekOnly, the binding
		/// then listens to the one found, and no longer to any earlier one.
		/// </summary>
		public virtual ViewModel Bind(bool seekOnly = false)
		{
			ViewModel found = null;
			PropertyInfo foundProp = null;
			// Without a property name nothing is found.
			foreach (ViewModel parent in string.IsNullOrEmpty(propertyName) ? new ViewModel[0] : GetComponentsInParent<ViewModel>(true))
			{
				foundProp = parent.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
				if (foundProp != null)
				{
					found = parent;
					break;
				}
			}

			if (!seekOnly)
			{
				if (found == null)
				{
					Debug.LogWarning("Binding found no ViewModel with a property <i>" + propertyName + "</i>, so won't have any effect", this);
				}

				if (viewModel != null)
				{
					viewModel.RemoveOnPropertyChangedListener(listener);
				}

				viewModel = found;
				propInfo = foundProp;
				if (viewModel != null)
				{
					listener = HandlePropertyChanged;
					viewModel.AddOnPropertyChangedListener(listener);
				}
			}

			return found;
		}

		private void HandlePropertyChanged(string name, object value)
		{
			if (name == null)
			{
				ReceiveValue(GetValue());
			}
			else if (name == propertyName)
			{
				ReceiveValue(value);
			}
		}

		/// <summary>
		/// The bound property's current value, binding first if that has not happened yet.
		/// </summary>
		protected object GetValue()
		{
			if (viewModel == null)
			{
				Bind();
			}

			return propInfo == null ? null : propInfo.GetValue(viewModel, null);
		}

		protected virtual void ReceiveValue(object val)
		{
		}

		/// <summary>
		/// Writes a value from the control back into the bound property.
		/// </summary>
		protected void SendValue(object val)
		{
			if (propInfo != null && propInfo.CanWrite)
			{
				propInfo.SetValue(viewModel, val, null);
			}
		}

		/// <summary>
		/// Controls that hold edited values send them back here; see ViewModel.CommitChanges.
		/// </summary>
		public virtual void CommitChanges()
		{
		}
	}
}
