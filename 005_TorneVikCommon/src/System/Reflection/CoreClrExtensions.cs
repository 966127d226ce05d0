using System;

namespace System.Reflection
{
  /// <summary>
  /// Lets calls written as GetTypeInfo() compile here by returning the Type itself.
  /// </summary>
  internal static class CoreClrExtensions
  {
    public static Type GetTypeInfo(Type type) {
      return type;
    }
  }
}
