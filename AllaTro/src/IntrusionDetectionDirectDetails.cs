/*
 * Carries a people count together with the camera record it belongs to.
 */
namespace AllaTro
{
    public class IntrusionDetectionDirectDetails
    {
        /// <summary>
        /// Unsigned, so the count cannot go negative.
        /// </summary>
        public uint num_of_people{ get; set; }
        public CameraRecord source { get; set; }
    }
}
