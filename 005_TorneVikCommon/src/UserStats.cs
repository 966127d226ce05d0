/*
 * Holds a user's named counter values, a last-update time and a version number, serialized by
 * protobuf-net through three tagged properties.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TorneVik.Common;

namespace TorneVik.Common {
  [ProtoContract]
  public class UserStats {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, long> stats;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime lastUpdated;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int version;

    /// <summary>
    /// Nothing here initializes stats, so a new instance has null Stats until it is assigned.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, long> Stats {
      get { return this.stats; }
      set { this.stats = value; }
    }

    [ProtoMember(2)]
    public DateTime LastUpdated {
      get { return this.lastUpdated; }
      set { this.lastUpdated = value; }
    }

    /// <summary>
    /// Tags 1–3 identify fields in encoded data.
    /// </summary>
    [ProtoMember(3)]
    public int Version {
      get { return this.version; }
      set { this.version = value; }
    }

  }
}
