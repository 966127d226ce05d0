using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Extensions on the Type namespace.
    /// </summary>
    public static class TypeUtility
    {
        /// <summary>
        /// Returns the underlying type if the parameter instanceType is of type Nullable<>, otherwise returns null.
        /// </summary>
        /// <param name="instanceType">Type of instance we are checking for Nullable type</param>
        /// <returns>The underlying type if Nullable <>, otherwise null</returns>
        public static Type GetUnderlyingNullableType(Type instanceType)
        {
            if (instanceType.GetTypeInfo().IsGenericType && instanceType.GetGenericTypeDefinition() == typeof(Nullable<>))
                return instanceType.GetTypeInfo().GetGenericArguments()[0];
            return null;
        }
        /// <summary>
        /// Returns the generic arguments on the parameter instanceType which contain Open Generic parameter openGenericInterfaceType.
        /// </summary>
        /// <param name="instanceType">Type of instance we are checking</param>
        /// <param name="openGenericInterfaceType">Open Generic Type we are looking for in instanceType</param>
        /// <returns>Type[], containing the generic arguments of instanceType containing a Open Generic definition.</returns>
        public static Type[] GetGenericInterfaceArguments(Type instanceType, Type openGenericInterfaceType)
        {
            // Only the first matching interface is used; a type that implements IEnumerable<> for
            // two item types gives the arguments of whichever one reflection lists first.
            var genericInterface = instanceType.GetTypeInfo().GetInterfaces().FirstOrDefault(i => i.GetTypeInfo().IsGenericType && i.GetGenericTypeDefinition() == openGenericInterfaceType);

            if (genericInterface == null)
                return new Type[0];

            return genericInterface.GetGenericArguments();
        }
        /// <summary>
        /// Returns whether or not the parameter instanceType is an Open Generic or if it contians the Open Generic.
        /// </summary>
        /// <param name="instanceType">Type of instance we are checking</param>
        /// <param name="interfaceType">Interface Type we are validating instanceType contains</param>
        /// <returns>True if Open Generic match found otherwise false</returns>
        public static bool HasInterface(Type instanceType, Type interfaceType)
        {
            if (!interfaceType.GetTypeInfo().IsInterface)
            {
                // The check stops class types from being passed in, which would otherwise always
                // give false.
                throw new InvalidOperationException(interfaceType + " is not an interface.");
            }
            
            // An open generic such as IEnumerable<> never equals a closed one, so each implemented
            // generic interface is reduced to its definition before comparing.
            if (interfaceType.GetTypeInfo().IsGenericTypeDefinition)
            {
                var interfaces = instanceType.GetTypeInfo().GetInterfaces();
                var genericInterfaces = interfaces.Where(i => i.GetTypeInfo().IsGenericType).Select(i => i.GetGenericTypeDefinition());
                return genericInterfaces.Any(i => i == interfaceType);
            }

            var found = instanceType.GetTypeInfo().GetInterfaces();
            return found.Any(i => i == interfaceType);
        }
        /// <summary>
        /// Returns whether or not the parameter instanceType is an open generic type.
        /// </summary>
        /// <param name="instanceType">Type of instance we are checking</param>
        /// <param name="openGenericType">Open Generic Type we are validating instanceType to check against</param>
        /// <returns>True if Open Generic match found otherwise false</returns>
        public static bool IsOpenGeneric(Type instanceType, Type openGenericType)
        {
            if (!openGenericType.GetTypeInfo().IsGenericTypeDefinition)
            {
                throw new InvalidOperationException(openGenericType + " must be an open generic type.");
            }
            
            // The type itself is tested before its interfaces because GetInterfaces does not
            // include the type itself, so Nullable<int> would otherwise not match Nullable<>.
            if (instanceType.GetTypeInfo().IsGenericType && instanceType.GetGenericTypeDefinition() == openGenericType)
                return true;

            foreach (var i in instanceType.GetTypeInfo().GetInterfaces())
            {
                if (i.GetTypeInfo().IsGenericType && i.GetGenericTypeDefinition() == openGenericType)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Attempts to convert instance to given type targetType if isn't already an instance of that type.
        /// </summary>
        /// <param name="instance">Instance to convert</param>
        /// <param name="targetType">Unless strings, need to specify more than just ToString()</param>
        /// <returns>Converted instance</returns>
        public static object ChangeType(object instance, Type targetType)
        {
            try
            {
                return ChangeTypeInternal(instance, targetType);
            }
            catch (Exception exception)
            {
                // Every failure is wrapped with the value and both type names, keeping the
                // original exception as the inner one.
                throw new Exception(string.Format("Failed to convert value '{0}' of type '{1}' to type '{2}'.", instance, instance != null ? instance.GetType().FullName : "(null)", targetType.FullName), exception);
            }
        }
        /// <summary>
        /// Internal type conversion which doesnt worry about the error checking for cast failures
        /// </summary>
        /// <param name="instance">The value to convert</param>
        /// <param name="targetType">The target type to convert to</param>
        /// <returns>The converted value</returns>
        private static object ChangeTypeInternal(object instance, Type targetType)
        {
            // Do nothing if the instance is null - let the conversion fail from here
            if (instance == null)
                return null;
            // Dont convert strings
            if (targetType == typeof(string))
                return instance.ToString();
            // The order below matters: ready instances return first, custom conversion is tried
            // before JSON, and the general Convert.ChangeType comes last as the fallback.
            TypeInfo destInfo = targetType.GetTypeInfo();
            // Do nothing if the value is already of the wanted type
            if (destInfo.IsInstanceOfType(instance))
                return instance;
            // Allow IConvertable to be implemented
            if (_typeUtilityConvertableInfo.IsAssignableFrom(targetType))
            {
                // The target must have a public parameterless constructor; if TryDeserialize
                // returns false the later steps are still tried.
                var instanceOfConvertable = (ITypeUtilityConvertible)Activator.CreateInstance(targetType);
                if (instanceOfConvertable.TryDeserialize(instance))
                    return instanceOfConvertable;
            }
            // Use the json serializer if type is json convertable
            if (instance is string && TypeUtilityJsonConvertableAttribute.IsJsonConvertable(targetType))
            {
                // Need to use a new instance since we are using singletons throughout
                IJsonSerializer serializer = CommonServiceFactory.GetService<IJsonSerializer>();
                // A string goes to the JSON serializer only when the target carries
                // TypeUtilityJsonConvertableAttribute.
                return serializer.Deserialize(instance as string, targetType);
            }
            // Exception for enums which need to use Enum.Parse
            if (destInfo.IsEnum)
            {
                if (instance is string)
                {
                    // Enum.Parse accepts member names and numeric strings; a non-string value
                    // is converted from its numeric value.
                    return Enum.Parse(targetType, (string)instance);
                }
                return Enum.ToObject(targetType, instance);
            }
            // Exception for nullable types
            if (IsOpenGeneric(targetType, typeof(Nullable<>)))
            {
                // An empty string becomes null for a nullable target instead of failing to parse
                // into the underlying type.
                if (instance is string && string.IsNullOrEmpty((string)instance))
                    return null;

                // The recursion goes through the public ChangeType, so a failure inside is wrapped
                // a second time.
                return TypeUtility.ChangeType(instance, destInfo.GetGenericArguments()[0]);
            }
            // Use the json serializer if we are converting from a dictionary, otherwise something is likely wrong with IFormatProvider
            if (HasInterface(instance.GetType(), typeof(IDictionary<,>)) && !HasInterface(targetType, typeof(IDictionary<,>)))
            {
                IJsonSerializer jsonSerializer = CommonServiceFactory.GetService<IJsonSerializer>();
                // The dictionary is written to JSON and read back as the target type, mapping keys
                // to members; dictionary-to-dictionary goes on to the enumerable step.
                return jsonSerializer.Deserialize(jsonSerializer.SerializeToString(instance), targetType);
            }
            // TimeSpan exception
            if (targetType == typeof(TimeSpan) && instance is string)
            {
                return TimeSpan.Parse(instance as string);
            }
            // If this is an IEnumerable of any kind, we need to convert each item out of the IEnumerable
            if (IsOpenGeneric(targetType, typeof(IEnumerable<>)) && HasInterface(instance.GetType(), typeof(IEnumerable<>)))
            {
                // The result is a List<T> of the target item type, or an array when the target is
                // an array, so another collection class is not matched by type.
                Type typeOfItem = destInfo.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? destInfo.GetGenericArguments()[0] : GetGenericInterfaceArguments(targetType, typeof(IEnumerable<>))[0];
                IList newEnumerable = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(typeOfItem));
                
                // Each item is converted recursively, so nested collections and nullable items are
                // handled.
                foreach (object item in (IEnumerable)instance)
                    newEnumerable.Add(TypeUtility.ChangeType(item, typeOfItem));

                if (destInfo.IsArray)
                {
                    Array array = Array.CreateInstance(typeOfItem, newEnumerable.Count);
                    newEnumerable.CopyTo(array, 0);
                    return array;
                }
                return newEnumerable;
            }
            // IFormatProvider needed for exceptions
            return Convert.ChangeType(instance, targetType);
        }
        /// <summary>
        /// Create an instance of a Type based on the value of the given type object parameter
        /// </summary>
        /// <param name="instanceType">Instance type we need to create</param>
        /// <returns>New instance of the given instance type</returns>
        public static object CreateInstance(Type instanceType)
        {
            // A string has no parameterless constructor, so it gets a special case.
            if (instanceType == typeof(string))
                return string.Empty;
            return Activator.CreateInstance(instanceType);
        }
        /// <summary>
        /// Determines if a given object is of a numeric type.
        /// </summary>
        /// <param name="type">Desired target object.</param>
        /// <returns>True if the object is of a numeric type.</returns>
        public static bool IsNumeric(Type type)
        {
            return type.In(new Type[]
            {
                typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
                typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal),
                typeof(sbyte?), typeof(byte?), typeof(short?), typeof(ushort?), typeof(int?), typeof(uint?),
                typeof(long?), typeof(ulong?), typeof(float?), typeof(double?), typeof(decimal?)
            });
        }
        /// <summary>
        /// Determines if a given object is of a numeric type.
        /// </summary>
        /// <param name="val">Desired target object.</param>
        /// <returns>True if the object is of a numeric type.</returns>
        public static bool IsNumeric(object val)
        {
            // val must not be null, because GetType is called on it.
            return TypeUtility.IsNumeric(val.GetType());
        }
        /// <summary>
        /// Determines if a given object is an iterable object type containing IEnumerable interface.
        /// </summary>
        /// <param name="instance">The object to evaluate.</param>
        /// <returns>True if the instance contains Enumerable interface.</returns>
        public static bool IsEnumerable(object instance)
        {
            // A non-generic IEnumerable is not counted here.
            return HasInterface(instance.GetType(), typeof(IEnumerable<>));
        }
        /// <summary>
        /// Determines if a given object is an iterable object type containing ICollection interface.
        /// </summary>
        /// <param name="instance">The object to evaluate.</param>
        /// <returns>True if the instance contains ICollection interface.</returns>
        public static bool IsCollection(object instance)
        {
            return HasInterface(instance.GetType(), typeof(ICollection<>));
        }
        /// <summary>
        /// Attempts to get the underlying type of a given enumerable instance.
        /// </summary>
        /// <param name="instance">The instance to get the underlying type from</param>
        /// <param name="type">The value containing the instance default value if not a collection, otherwise the instance type of the collection</param>
        /// <returns>True if the instance is a collection, otherwise false</returns>
        public static bool TryGetEnumerableItemType(object instance, out Type type)
        {
            if (!TypeUtility.IsEnumerable(instance))
            {
                type = null;
                return false;
            }

            // FirstOrDefault leaves type null when there are no arguments, yet true is still
            // returned.
            type = TypeUtility.GetGenericInterfaceArguments(instance.GetType(), typeof(IEnumerable<>)).FirstOrDefault();
            return true;
        }
        /// <summary>
        /// Attempts to get the underlying type of a given collection instance.
        /// </summary>
        /// <param name="instance">The instance to get the underlying type from</param>
        /// <param name="type">The value containing the instance default value if not a collection, otherwise the instance type of the collection</param>
        /// <returns>True if the instance is a collection, otherwise false</returns>
        public static bool TryGetCollectionItemType(object instance, out Type type)
        {
            if (!TypeUtility.IsCollection(instance))
            {
                type = null;
                return false;
            }

            type = TypeUtility.GetGenericInterfaceArguments(instance.GetType(), typeof(ICollection<>)).FirstOrDefault();
            return true;
        }

        /// <summary>
        /// Known type constant for items which are convertable.
        /// </summary>
        private static readonly Type _typeUtilityConvertableInfo = typeof(ITypeUtilityConvertible);
    }

    /// <summary>
    /// TypeUtilityJsonConvertableAttribute may be placed on a type that impliments ITypeUtilityConvertable to allow auto deserialization
    /// from a json string
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TypeUtilityJsonConvertableAttribute : Attribute
    {
        /// <summary>
        /// Determine if the given type is json convertable
        /// </summary>
        /// <param name="type">type to check</param>
        /// <returns>true if is json convertable, false otherewise</returns>
        public static bool IsJsonConvertable(Type type)
        {
            bool isConvertable;
            // The first read is done without the lock; the dictionary is never changed after it is
            // published, so concurrent readers always see a complete map.
            if (_isJsonConvertable.TryGetValue(type, out isConvertable))
                return isConvertable;

            lock (typeof(TypeUtilityJsonConvertableAttribute))
            {
                // Read again inside the lock because another thread may have added the type while
                // this one waited.
                if (_isJsonConvertable.TryGetValue(type, out isConvertable))
                    return isConvertable;

                isConvertable = type.GetCustomAttributes(typeof(TypeUtilityJsonConvertableAttribute)).Any();
                // Copy on write: a new dictionary is built and then swapped in through the
                // volatile field, so readers never see a half-updated table.
                var newDictionary = new Dictionary<Type, bool>(_isJsonConvertable);
                newDictionary.Add(type, isConvertable);
                _isJsonConvertable = newDictionary;

                return isConvertable;
            }
        }

        /// <summary>
        /// To prevent an expensive lock, we cache results of GetCustomAttributes in a static dictionary.
        /// GetCustomAttributes should only ever execute once each assembly that's loaded on the app's domain
        /// Upgrading to .net 4.5 will help with caching (http://msdn.microsoft.com/en-us/library/hh881734(VS.110).aspx)
        /// but we don't want him to show up over and over in profiling
        /// </summary>
        private static volatile Dictionary<Type, bool> _isJsonConvertable = new Dictionary<Type, bool>();
    }
}
