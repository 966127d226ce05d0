using System;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// One shared generator, seeded from the engine's random state.
    /// </summary>
    public class UnityRandomImpl : IRandom
    {
        public UnityRandomImpl()
        {
            Random = new Random(UnityEngine.Random.Range(int.MinValue, int.MaxValue));
        }

        public Random Random { get; private set; }
    }
}
