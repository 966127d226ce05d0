// Stands in for the Opencoding debug console's CommandHandlerAttribute: marks a method as a console command.
using System;

namespace Opencoding.CommandHandlerSystem
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandHandlerAttribute : Attribute
    {
        /// <summary>The command typed in the console; the method name when not set.</summary>
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
