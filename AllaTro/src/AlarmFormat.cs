/*
 * Plain data classes whose snake_case property names match JSON keys, so a name-matching
 * deserializer can fill them directly. Alert carries a Type tag plus one details property per kind
 * of event. Every kind except crowd detection shares IntrusionDetectionDetails, which links to a
 * CameraRecord holding frame size, snapshot and detections with bounding boxes. Nothing in these
 * classes ties the Type tag to which details property is filled.
 */
using System.Collections.Generic;

namespace AllaTro
{
    public class Alert
    {
        public int schema_version { get; set; }
        public string id { get; set; } = "";
        public string display_name { get; set; } = "";
        public string config_id { get; set; } = "";
        public long timestamp { get; set; }
        /// <summary>
        /// Type numbering starts at 1, so an Alert whose JSON omits type keeps default 0, which
        /// matches no named member.
        /// </summary>
        public Type type { get; set; }
        public bool heartbeat { get; set; }
        public CrowdDetectionDetails crowd_detection_details { get; set; }
        public IntrusionDetectionDetails intrusion_detection_direct_details { get; set; }
        public IntrusionDetectionDetails intrusion_detection_cascading_details { get; set; }
        public IntrusionDetectionDetails intrusion_detection_details { get; set; }
        public IntrusionDetectionDetails multi_object_detection_details { get; set; }
        public IntrusionDetectionDetails zone_crossing_details { get; set; }
        public IntrusionDetectionDetails loitering_details { get; set; }
        public IntrusionDetectionDetails stopped_details { get; set; }
        public IntrusionDetectionDetails wrong_direction_details { get; set; }
        public IntrusionDetectionDetails ppe_detection_details { get; set; }
        public IntrusionDetectionDetails fall_detection_details { get; set; }
        public IntrusionDetectionDetails hazardous_area_details { get; set; }

        public enum Type
        {
            CROWD_DETECTION = 1,
            INTRUSION_DETECTION_DIRECT = 2,
            INTRUSION_DETECTION_CASCADING = 3,
            INTRUSION_DETECTION = 4,
            MULTI_OBJECT_DETECTION = 5,
            ZONE_CROSSING = 6,
            LOITERING_DETECTION = 7,
            STOPPED_DETECTION = 8,
            WRONG_DIRECTION_DETECTION = 9,
            PPE_DETECTION = 10,
            FALL_DETECTION = 11,
            HAZARDOUS_AREA = 12,
        }
    }

    /// <summary>
    /// Numbering starts at 0, so a Detection with no type in its data reads as PERSON_HEAD rather
    /// than as an unknown value.
    /// </summary>
    public enum ObjectType
    {
        PERSON_HEAD = 0,
        PERSON_FACE = 1,
        PERSON_FULL_BODY = 2,
        SEGMENT = 3,
        CAR = 4,
        BUS = 5,
        TRUCK = 6,
        MOTORCYCLE = 7,
        BICYCLE = 8,
        BOAT = 9,
        TRAIN = 10,
        AIRPLANE = 11,
        BACKPACK = 12,
        HANDBAG = 13,
        SUITCASE = 14,
        UMBRELLA = 15,
    };

    public class CameraRecord
    {
        public string camera_id { get; set; } = "";
        public string camera_display_name { get; set; } = "";
        public string camera_technical_name { get; set; } = "";
        public ulong frame_timestamp { get; set; }
        public uint width { get; set; }
        public uint height { get; set; }
        public string snapshot { get; set; }
        /// <summary>
        /// There is no setter, so the list instance is created with the record and never replaced;
        /// callers only see it as an IEnumerable.
        /// </summary>
        public IEnumerable<Detection> detections { get; } = new List<Detection>();
    }

    public class Detection
    {
        public ObjectType type { get; set; }
        public Rect bounding_box { get; set; }
        public float detection_confidence { get; set; }
    }

    public class Rect
    {
        /// <summary>
        /// The origin is signed and can hold negative coordinates, while width and height are
        /// unsigned and cannot go below zero.
        /// </summary>
        public int x { get; set; }
        public int y { get; set; }
        public uint width { get; set; }
        public uint height { get; set; }
    }

    /// <summary>
    /// This class has no members, so any fields under crowd_detection_details are dropped, since
    /// Newtonsoft ignores unknown members by default.
    /// </summary>
    public class CrowdDetectionDetails
    {
    }

    public class IntrusionDetectionDetails
    {
        public CameraRecord source { get; set; }
        public bool end_of_event { get; set; }
    }
}
