/*
 * Pairs a host object with the reflected PropertyInfo of one of its properties, so the property's
 * value can be read from that host.
 */
using System.Reflection;
using UnityEngine;

namespace RentaFen {
	class ParentPropertyValueProvider {
        internal object Host { get; set; }
        internal PropertyInfo PropInfo { get; set; }
    }
}
