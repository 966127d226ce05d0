using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace TorneVik.Common
{
    /// <summary>
    /// Provides structural comparisions of given objects.
    /// </summary>
    public class StructuralComparison
    {
        #region Comparision Methods
        /// <summary>
        /// Compares the contents of the given objects.
        /// </summary>
        /// <param name="a">Object to compare to.</param>
        /// <param name="b">Object to compare with.</param>
        /// <returns>True if objects have the same contents.</returns>
        public static bool AreEqual(object a, object b)
        {
            // Nulls are settled first so that every later branch can call methods on both
            // arguments.
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;
            // Only the type of a is inspected; with differing types, primitives and strings fall
            // to Equals, so boxed 1 and 1L compare unequal.
            if (a.GetType().GetTypeInfo().IsPrimitive)
                return object.Equals(a, b);
            if (a is string)
                return (object.Equals(a, b));
            // Dictionaries are tested before collections because IDictionary also implements
            // ICollection, and the order-based comparison would pair entries by position rather
            // than by key.
            if (a is IDictionary)
                return AreDictionariesEqual(a, b);
            if (a is ICollection)
                return AreCollectionsEqual(a, b);
            // IComparable comes after the collection checks, so strings and collections never
            // reach CompareTo; CompareTo may throw if b is a different type.
            if (a is IComparable)
                return (a as IComparable).CompareTo(b) == 0;
            return AreObjectsEqual(a, b);
        }
        /// <summary>
        /// Compares the contents of the given objects.
        /// </summary>
        /// <param name="a">Object to compare to.</param>
        /// <param name="b">Object to compare with.</param>
        /// <returns>True if objects have the same contents.</returns>
        private static bool AreObjectsEqual(object a, object b)
        {
            Type typeA = a.GetType();
            Type typeB = b.GetType();
            if (typeA != typeB)
                return false;
            // Only public instance fields and properties take part; private state is ignored, and
            // a reference cycle among public members would recurse without end.
            var fields = typeA.GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (var field in fields)
            {
                if (!AreEqual(field.GetValue(a), field.GetValue(b)))
                    return false;
            }
            // Indexers are skipped because they cannot be read without index arguments.
            var properties = typeA.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => !p.GetIndexParameters().Any());
            foreach (var property in properties)
            {
                if (!AreEqual(property.GetValue(a, null), property.GetValue(b, null)))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Compares the contents of the given object types to the given types.
        /// </summary>
        /// <param name="a">Object to compare to.</param>
        /// <param name="b">Object to compare with.</param>
        /// <returns>True if objects have the same contents.</returns>
        private static bool AreCollectionsEqual(object a, object b)
        {
            // Each object must be icollections
            ICollection collectionA = a as ICollection;
            ICollection collectionB = b as ICollection;
            if (collectionA == null || collectionB == null)
                return false;
            // Count must be equal
            if (collectionA.Count != collectionB.Count)
                return false;
            // Setup enumerators
            IEnumerator enumeratorA = collectionA.GetEnumerator();
            IEnumerator enumeratorB = collectionB.GetEnumerator();
            // Iterate each and verify enumerators contents are equal
            while (enumeratorA.MoveNext() && enumeratorB.MoveNext())
            {
                if (!AreEqual(enumeratorA.Current, enumeratorB.Current))
                    return false;
            }
            // All items are equal
            return true;
        }
        /// <summary>
        /// Compares the contents of the given object types to the given types.
        /// </summary>
        /// <param name="a">Object to compare to.</param>
        /// <param name="b">Object to compare with.</param>
        /// <returns>True if objects have the same contents.</returns>
        private static bool AreDictionariesEqual(object a, object b)
        {
            // Each object must be idictionary
            IDictionary collectionA = a as IDictionary;
            IDictionary collectionB = b as IDictionary;
            if (collectionA == null || collectionB == null)
                return false;
            // Count must be equal
            if (collectionA.Keys.Count != collectionB.Keys.Count)
                return false;
            // Iterate each key in collection
            foreach (var key in collectionA.Keys)
            {
                // Get corresponding values and make sure they are the same
                var valueA = collectionA[key];
                // A key missing from b throws or yields null depending on the dictionary type;
                // with equal counts, every key of a must appear in b for a true result.
                var valueB = collectionB[key];
                if (!AreEqual(valueA, valueB))
                    return false;
            }
            // All values are equal
            return true;
        }
        #endregion
    }
}
