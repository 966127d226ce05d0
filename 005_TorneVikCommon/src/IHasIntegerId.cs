/*
 * Contract for types with a read-only integer Id, marked Obsolete without the error flag, so uses
 * warn but still build.
 */
using System;

namespace TorneVik.Common
{
  [Obsolete("Don't use this its going away")]
  public interface IHasIntegerId
  {
    int Id { get; }
  }
}
