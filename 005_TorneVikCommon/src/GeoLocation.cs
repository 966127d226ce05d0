/*
 * Holds a latitude and longitude pair as doubles in a protobuf-net contract, with Lat under tag 1
 * and Lng under tag 2.
 */
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Common {
    [ProtoContract()]
    public class GeoLocation {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lat;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lng;

        [ProtoMember(1)]
        public double Lat {
			get { return lat; }
			set { lat = value; }
		}
		
        [ProtoMember(2)]
        public double Lng {
			get { return lng; }
			set { lng = value; }
		}
    }
}
