/*
 * Supplies a System.Random instance through a read-only property.
 */
using System;

namespace TorneVik.Common
{
  public interface IRandom
  {
    Random Random { get; }
  }
}
