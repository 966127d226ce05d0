using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    ///     Represents demographic data about a user.
    /// </summary>
    [ProtoContract]
    [Obsolete]
    public class DemographicInfo
    {
        /// <summary>
        ///     Latitude of the user
        /// </summary>
        [ProtoMember(1)]
        public Nullable<double> Lat { get; set; }

        /// <summary>
        ///     Longitude of the user
        /// </summary>
        [ProtoMember(2)]
        public Nullable<double> Lng { get; set; }

        /// <summary>
        ///     The user's gender
        /// </summary>
        [ProtoMember(3)]
        public string Gender { get; set; }

        /// <summary>
        ///     The user's age
        /// </summary>
        [ProtoMember(4)]
        public Nullable<int> Age { get; set; }

        /// <summary>
        ///     The user's ethnicity
        /// </summary>
        [ProtoMember(5)]
        public string Ethnicity { get; set; }

        /// <summary>
        ///     The user's segment (customized by client)
        /// </summary>
        [ProtoMember(6)]
        public string Segment { get; set; }
    }
}
