/*
 * Serializable name and duration pair that AudioManager uses to time effects.
 */
using UnityEngine;

namespace Dice.Client
{
    [System.Serializable]
    public class GameAudioClip
    {
        public string name;
        public float durationSeconds;
    }
}
