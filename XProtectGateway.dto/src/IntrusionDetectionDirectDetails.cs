using AllaTro;

namespace XProtectGateway.dto
{
    /// <summary>
    /// Detailed info for intrusion detection alert. Both direct and cascading intrusion detection have same detail
    /// information.
    /// </summary>
    public class IntrusionDetectionDirectDetails
    {
        /// <summary>
        /// The number of people detected by Intrusion Detection.
        /// </summary>
        public uint num_of_people { get; set; }

        /// <summary>
        /// Alert source camera.
        /// </summary>
        public CameraRecord source { get; set; }
    }

    /// <summary>
    /// How the person is detected, i.e. person head detected, person full body detected, or person face detected.
    /// </summary>
    public enum ObjectType
    {
        PERSON_HEAD,
        PERSON_FACE,
        PERSON_FULL_BODY
    }
}
