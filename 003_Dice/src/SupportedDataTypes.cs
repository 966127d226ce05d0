using System;

namespace RentaFen
{
    /// <summary>
    /// Marks a view model's SetData method with the item types it accepts, so a
    /// MixedCollectionBinding can pick the prefab for each item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SupportedDataTypes : Attribute
    {
        public readonly Type[] bindingTypes;

        public SupportedDataTypes(params Type[] bindingTypes)
        {
            this.bindingTypes = bindingTypes;
        }
    }
}
