using System;

namespace System.Reflection
{
  /// <summary>
  /// Returns the Type itself as its type info. Calls written as GetTypeInfo() use the framework's
  /// extension of that name, which this runtime has.
  /// </summary>
  internal static class CoreClrExtensions
  {
    public static Type GetTypeInfo(Type type) {
      return type;
    }
  }
}
