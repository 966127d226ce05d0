/*
 * Internal contract for attempting deserialization from any source object and reporting success as
 * a bool.
 */
using System;

namespace TorneVik.Common
{
  internal interface ITypeUtilityConvertible
  {
    bool TryDeserialize(Object source);
  }
}
