// Stands in for the Opencoding debug console's AutocompleteAttribute: names a command parameter's suggestion list.
// The console here has no completion, so the attribute only marks the parameter.
using System;

namespace Opencoding.CommandHandlerSystem
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class AutocompleteAttribute : Attribute
    {
        public AutocompleteAttribute(Type type, string methodName)
        {
        }
    }
}
