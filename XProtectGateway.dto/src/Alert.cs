using AllaTro;

namespace XProtectGateway.dto
{

    /// <summary>
    /// Alert, another structure from GatewayService. It represents an alert detected by Crowd Detection and Intrusion
    /// Detection analytic events.
    /// </summary>
    public class Alert
    {
        /// <summary>
        /// Unix timestamp in nanoseconds.
        /// </summary>
        public long timestamp { get; set; }

        /// <summary>
        /// Alert type.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Alert type unknown.
            /// </summary>
            UNKNOWN,

            /// <summary>
            /// Crowd detection.
            /// </summary>
            CROWD_DETECTION,

            /// <summary>
            /// Intrusion detection triggered by direct trigger source.
            /// </summary>
            INTRUSION_DETECTION_DIRECT,

            /// <summary>
            /// Intrusion detection triggered by cascading trigger source.
            /// </summary>
            INTRUSION_DETECTION_CASCADING
        }

        /// <summary>
        /// Alert ID based on configuration ID and timestamp.
        /// </summary>
        public string id { get; set; } = "";

        /// <summary>
        /// Configuration display name.
        /// </summary>
        public string display_name { get; set; } = "";

        /// <summary>
        /// Configuration ID.
        /// </summary>
        public string config_id { get; set; } = "";

        public Type type { get; set; }

        /// <summary>
        /// Always false for now. This is used by websocket server to send empty alert to clients in order to notify that
        /// the websocket server is still running, even when no alerts have been detected. Clients can use the received
        /// timestamp to know when the last heartbeat was received. If the gap is bigger than defined value (e.g. 3s),
        /// the client should reconnect to server to avoid having a silently broken connection.
        /// </summary>
        public bool heartbeat { get; set; } = false;
        public CrowdDetectionDetails crowd_detection_details { get; set; }
        public IntrusionDetectionDirectDetails intrusion_detection_direct_details { get; set; }
        public IntrusionDetectionDirectDetails intrusion_detection_cascading_details { get; set; }
    }
}
