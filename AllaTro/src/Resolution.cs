/*
 * Holds a width and height pair and their aspect ratio.
 */
namespace AllaTro
{
    class Resolution
    {
        public Resolution(int width, int height)
        {
            Width = width;
            Height = height;
        }

        internal int Width { get; }
        internal int Height { get; }

        /// <summary>
        /// For example, 1920 by 1080 gives about 1.78.
        /// </summary>
        internal float Ratio { get { return (float)Width / Height; } }
    }
}
