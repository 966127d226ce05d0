// Stands in for the Unity engine: Random, the engine's random number source.
namespace UnityEngine
{
    public static partial class Random
    {
        private static readonly System.Random Source = new System.Random();

        public static float value
        {
            get { return (float)Source.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return min < max ? Source.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)Source.NextDouble() * (max - min);
        }
    }
}
