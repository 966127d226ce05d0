/*
 * Holds startup settings for a heartbeat pulse, FPS reporting and config freshness as public
 * fields on a Unity component. Each field has a matching constant, and Awake copies every constant
 * into its field through SetDefaults, so the fields hold these values once the component wakes.
 */
using UnityEngine;

namespace Cymetec
{
    public class SPDefaultConfig : MonoBehaviour
    {
        public const float DEFAULT_CONFIG_FRESHNESS = 60.0f;

        public const float DEFAULT_HEARTBEAT_INTERVAL = 10.0f;

        public const bool DEFAULT_HEARTBEAT_ENABLED = false;

        public const int DEFAULT_HEARTBEAT_SAMPLING_ID = 100;

        public const float DEFAULT_HEARTBEAT_BACKFILL_THRESHOLD = 60.0f;

        public const bool DEFAULT_PERFORMANCE_FPS_REPORTING_ENABLED = false;

        public const float DEFAULT_PERFORMANCE_FPS_REPORTING_INTERVAL = 60.0f;

        public float configFreshness;

        public float heartbeatPulseInterval;

        public bool heartbeatPulseEnabled;

        public int heartbeatSamplingId;

        public float heartbeatBackfillThreshold;

        public bool performanceFPSReportingEnabled;

        public float performanceFPSReportingInterval;

        /// <summary>
        /// Unity calls Awake after loading serialized field values, so values set in the Inspector
        /// are overwritten here by the constants.
        /// </summary>
        protected virtual void Awake()
        {
            this.SetDefaults();
        }

        /// <summary>
        /// Subclasses can override this to assign other values; an override that skips the base
        /// call leaves unassigned fields at their type defaults.
        /// </summary>
        protected virtual void SetDefaults()
        {
            this.configFreshness = DEFAULT_CONFIG_FRESHNESS;

            this.heartbeatPulseInterval = DEFAULT_HEARTBEAT_INTERVAL;
            this.heartbeatPulseEnabled = DEFAULT_HEARTBEAT_ENABLED;
            this.heartbeatSamplingId = DEFAULT_HEARTBEAT_SAMPLING_ID;
            this.heartbeatBackfillThreshold = DEFAULT_HEARTBEAT_BACKFILL_THRESHOLD;

            this.performanceFPSReportingEnabled = DEFAULT_PERFORMANCE_FPS_REPORTING_ENABLED;
            this.performanceFPSReportingInterval = DEFAULT_PERFORMANCE_FPS_REPORTING_INTERVAL;
        }
    }
}
