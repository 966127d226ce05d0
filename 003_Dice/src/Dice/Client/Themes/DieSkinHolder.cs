/*
 * Holds the twelve sprites of one die skin, six plain faces plus six held faces, and maps a roll
 * value to its sprite. SetSkin fills every field from an array in a fixed order, and the two
 * getters read them back by face value. [Serializable] lets Unity store and edit the public fields
 * on whatever object owns an instance.
 */
using System;
using UnityEngine;

namespace Dice.Client.Themes
{
    [Serializable]
    public class DieSkinHolder
    {
        public Sprite oneSide;
        public Sprite twoSide;
        public Sprite threeSide;
        public Sprite fourSide;
        public Sprite fiveSide;
        public Sprite sixSide;
        public Sprite oneSideHeld;
        public Sprite twoSideHeld;
        public Sprite threeSideHeld;
        public Sprite fourSideHeld;
        public Sprite fiveSideHeld;
        public Sprite sixSideHeld;

        /// <summary>
        /// Maps rolls 1 to 6 to the matching face sprite. Any other value, such as 0 or 7, returns
        /// null, so callers must handle a missing sprite.
        /// </summary>
        public Sprite GetDieTexture(int roll)
        {
            switch (roll)
            {
                case 1:
                    return oneSide;
                case 2:
                    return twoSide;
                case 3:
                    return threeSide;
                case 4:
                    return fourSide;
                case 5:
                    return fiveSide;
                case 6:
                    return sixSide;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Same mapping as GetDieTexture, but for the held variants; out-of-range rolls also return
        /// null.
        /// </summary>
        public Sprite GetHeldDieTexture(int roll)
        {
            switch (roll)
            {
                case 1:
                    return oneSideHeld;
                case 2:
                    return twoSideHeld;
                case 3:
                    return threeSideHeld;
                case 4:
                    return fourSideHeld;
                case 5:
                    return fiveSideHeld;
                case 6:
                    return sixSideHeld;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Needs at least 12 entries: indices 0-5 are faces one to six, and 6-11 are the held faces
        /// in the same order. A shorter array throws IndexOutOfRangeException partway through,
        /// after the earlier fields have already been replaced.
        /// </summary>
        public void SetSkin(Sprite[] textures)
        {
            oneSide = textures[0];
            twoSide = textures[1];
            threeSide = textures[2];
            fourSide = textures[3];
            fiveSide = textures[4];
            sixSide = textures[5];
            oneSideHeld = textures[6];
            twoSideHeld = textures[7];
            threeSideHeld = textures[8];
            fourSideHeld = textures[9];
            fiveSideHeld = textures[10];
            sixSideHeld = textures[11];
        }
    }
}
