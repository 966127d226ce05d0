/*
 * Links a UI element to a public method on a ViewModel found in the hierarchy, so that input-event
 * subclasses can call it through Invoke. Bind finds the target ViewModel and MethodInfo and caches
 * the method's parameters. It runs once in Start, or on every Invoke when dynamicBinding is set.
 * Invoke then passes a custom argument, a component from this GameObject, or the bindingTag
 * string.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// CommandBindings use the event system to invoke methods on the closest parent ViewModel.
	/// </summary>
	public class CommandBinding : MonoBehaviour, IBinding
	{
		public string methodName;
		public string bindingTag;

		[Tooltip("Should this binding look <i>down</i> through the hierarchy of ViewModels, from the nearest" +
				 " parent ViewModel, for a method to invoke? The default behavior is to only search upward through" +
				 " parents.")]
		public bool routeCommandDown = false;

		[Tooltip("Should this binding search for a method to call every time it fires? The default behavior is to only" +
				 " search for a method to invoke once and cache that result. Use this option when you are binding to targets" +
				 " that come and go over time and might change from one firing to the next.")]
		public bool dynamicBinding = false;

		protected ViewModel viewModel;
		private MethodInfo methodInfo;
		private ParameterInfo[] methodParams;

		/// <summary>
		/// Shared zero-length argument array for parameterless calls, so that no array is allocated
		/// per call.
		/// </summary>
		private static object[] emptyArgs = new object[0];

		protected virtual void Start()
		{
			if (string.IsNullOrEmpty(methodName))
			{
				Debug.LogWarning("CommandBinding has no method name set, so will be ignored", this);
				return;
			}

			if (!dynamicBinding)
			{
				Bind();
			}
		}

		/// <summary>
		/// Finds the ViewModel to bind to, or perhaps simply finds whether a ViewModel to bind to exists.
		/// </summary>
		public ViewModel Bind(bool seekOnly = false)
		{
			if (routeCommandDown)
			{
				ViewModel vm = GetComponentInParent<ViewModel>();
				if (vm == null)
				{
					if (!seekOnly)
					{
						Debug.LogWarning("Binding is not under a ViewModel, so won't have any effect", this);
					}
				}
				else
				{
					// Inactive children are included and the starting ViewModel is skipped. The
					// first child in hierarchy order with a public instance method of that name
					// wins.
					foreach (ViewModel child in vm.GetComponentsInChildren<ViewModel>(true))
					{
						if (child != vm)
						{
							methodInfo = child.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
							if (methodInfo != null)
							{
								viewModel = child;
								break;
							}
						}
					}

					if (viewModel == null && !seekOnly)
					{
						Debug.LogWarning("Binding couldn't find a ViewModel with a method <i>" + methodName + "</i> while searching downward, so won't have any effect", this);
					}
				}
			}
			else
			{
				// Walks outward from the nearest parent and stops at the first one that has the
				// method. If none has it, viewModel is left as the outermost parent and methodInfo
				// as null.
				foreach (ViewModel parent in GetComponentsInParent<ViewModel>(true))
				{
					viewModel = parent;
					methodInfo = viewModel.GetType().GetMethod(methodName);
					if (methodInfo != null)
					{
						break;
					}
				}

				if (viewModel == null)
				{
					if (!seekOnly)
					{
						Debug.LogWarning("Binding is not under a ViewModel, so won't have any effect", this);
					}
				}
				else
				{
					methodInfo = viewModel.GetType().GetMethod(methodName);
					if (methodInfo == null && !seekOnly)
					{
						Debug.LogWarning("Binding did not find a method <i>" + methodName + "</i> to bind to on <i>" + viewModel.GetType() + "</i>", this);
					}
				}
			}

			if (methodInfo != null)
			{
				methodParams = methodInfo.GetParameters();
			}

			// In seek mode, a ViewModel without the method counts as not found, so the caller gets
			// null.
			if (seekOnly && methodInfo == null)
			{
				viewModel = null;
			}

			return viewModel;
		}

		public ViewModel ViewModel
		{
			get { return viewModel; }
			set { viewModel = value; }
		}

		protected void Invoke(System.Object customArg = null)
		{
			if (dynamicBinding)
			{
				Bind();
			}

			if (viewModel != null && methodInfo != null)
			{
				// Argument choice, in order: an explicit non-null customArg; then, for a
				// one-parameter method with no bindingTag, the component of that parameter's type
				// on this GameObject; then no arguments when there is no tag; otherwise the tag.
				if (customArg != null)
				{
					methodInfo.Invoke(viewModel, new System.Object[] { customArg });
				}
				else if (methodParams != null && methodParams.Length == 1 && string.IsNullOrEmpty(bindingTag))
				{
					Component dataReference = GetComponent(methodParams[0].ParameterType);
					methodInfo.Invoke(viewModel, new System.Object[] { dataReference });
				}
				else if (string.IsNullOrEmpty(bindingTag))
				{
					methodInfo.Invoke(viewModel, emptyArgs);
				}
				else
				{
					System.Object message = null;
					// The tag is converted to the parameter type, so tag "3" with an int parameter
					// passes 3. Object parameters, or methods with other parameter counts, receive
					// the raw string.
					if (methodParams != null && methodParams.Length == 1 && methodParams[0].ParameterType != typeof(object))
					{
						message = Convert.ChangeType(bindingTag, methodParams[0].ParameterType);
					}
					else
					{
						message = bindingTag;
					}
					methodInfo.Invoke(viewModel, new System.Object[] { message });
				}
			}
		}

		protected Type ArgumentType
		{
			get
			{
				// Null unless the bound method takes exactly one parameter. DropBinding uses it to
				// choose which component to pull from the dragged object.
				if (methodParams != null && methodParams.Length == 1)
				{
					return methodParams[0].ParameterType;
				}
				else
				{
					return null;
				}
			}
		}

		public void __Editor_Bind()
		{
			this.Bind();
		}
	}
}
