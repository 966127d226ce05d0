using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Sent to client to inform them of the current feature manifest
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class FeatureManifestResponse
    {
        /// <summary>
        /// Gets or sets the feature manifest.
        /// </summary>
        /// <value>
        /// The man ifest.
        /// </value>
        [ProtoMember(1)]
        public HashSet<string> Manifest { get; set; }
    }

}
