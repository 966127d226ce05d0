using System;

namespace RentaFen
{
	/// <summary>
	/// Marks a view model property whose changes are raised for bindings, naming the properties
	/// it raises when they are not just its own.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class RaisesViewModelPropertyAttribute : Attribute
	{
		public RaisesViewModelPropertyAttribute(params string[] propertyNames)
		{
			PropertyNames = propertyNames;
		}

		public string[] PropertyNames { get; private set; }
	}
}
