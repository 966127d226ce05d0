// Stands in for the Opencoding debug console's CommandHandlers: registers [CommandHandler] methods and runs typed
// command lines ("name arg1 arg2 ...") against them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Opencoding.CommandHandlerSystem
{
    public static class CommandHandlers
    {
        private class Handler
        {
            public string Name;
            public object Target;
            public MethodInfo Method;
        }

        // In the order registered; a name runs the latest of its handlers.
        private static readonly List<Handler> _handlers = new List<Handler>();

        /// <summary>
        /// Registers every [CommandHandler] method of the object's class and its base classes (static ones only when a
        /// Type is passed). A later registration of the same name takes the name over until its object unregisters.
        /// </summary>
        public static void RegisterCommandHandlers(object target)
        {
            var type = target as Type ?? target.GetType();
            var instance = target is Type ? null : target;
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly
                        | (instance == null ? 0 : BindingFlags.Instance);
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var method in t.GetMethods(flags))
                {
                    var attribute = method.GetCustomAttribute<CommandHandlerAttribute>();
                    if (attribute != null)
                    {
                        var name = string.IsNullOrEmpty(attribute.Name) ? method.Name : attribute.Name;
                        _handlers.RemoveAll(h => h.Method == method);
                        _handlers.Add(new Handler { Name = name, Target = method.IsStatic ? null : instance, Method = method });
                    }
                }
            }
        }

        /// <summary>Removes the commands registered for this object; those of other objects stay.</summary>
        public static void UnregisterCommandHandlers(object target)
        {
            _handlers.RemoveAll(h => h.Target == target);
        }

        /// <summary>
        /// Runs one typed line: the first word names the command (any case), the rest are its arguments, converted to
        /// the parameter types. A last string parameter takes the rest of the line. Unknown commands, bad arguments
        /// and exceptions thrown by the command are printed, not thrown.
        /// </summary>
        public static void Execute(string line)
        {
            var words = Regex.Matches(line ?? string.Empty, @"\S+");
            if (words.Count == 0)
            {
                return;
            }

            var handler = _handlers.LastOrDefault(h => string.Equals(h.Name, words[0].Value, StringComparison.OrdinalIgnoreCase));
            if (handler == null)
            {
                Console.WriteLine("Unknown command: " + words[0].Value);
                return;
            }

            var parameters = handler.Method.GetParameters();
            var args = new object[parameters.Length];
            try
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    var parameter = parameters[i];
                    if (i + 1 >= words.Count)
                    {
                        if (!parameter.HasDefaultValue)
                        {
                            throw new ArgumentException("missing " + parameter.Name);
                        }
                        args[i] = parameter.DefaultValue;
                    }
                    else if (i == parameters.Length - 1 && parameter.ParameterType == typeof(string))
                    {
                        args[i] = line.Substring(words[i + 1].Index).TrimEnd();
                    }
                    else if (parameter.ParameterType.IsEnum)
                    {
                        args[i] = Enum.Parse(parameter.ParameterType, words[i + 1].Value, true);
                    }
                    else
                    {
                        args[i] = Convert.ChangeType(words[i + 1].Value, parameter.ParameterType, CultureInfo.InvariantCulture);
                    }
                }

                if (words.Count - 1 > parameters.Length && !(parameters.Length > 0 && parameters[parameters.Length - 1].ParameterType == typeof(string)))
                {
                    throw new ArgumentException("too many arguments");
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                Console.WriteLine("Bad arguments for " + words[0].Value + " (" + e.Message + "); usage: " + Usage(handler.Method));
                return;
            }

            try
            {
                handler.Method.Invoke(handler.Target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(words[0].Value + " failed: " + e.InnerException);
            }
        }

        private static string Usage(MethodInfo method)
        {
            var attribute = method.GetCustomAttribute<CommandHandlerAttribute>();
            var usage = string.IsNullOrEmpty(attribute.Name) ? method.Name : attribute.Name;
            foreach (var parameter in method.GetParameters())
            {
                usage += " <" + parameter.ParameterType.Name + " " + parameter.Name + ">";
            }
            return usage;
        }
    }
}
