// Stands in for the Unity engine's TextMesh Pro: TMP_SpriteAsset, the sprite sheet that rich text draws its sprites from.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_SpriteAsset : ScriptableObject
    {
        public List<TMP_Sprite> spriteInfoList = new List<TMP_Sprite>();
    }

    public class TMP_Sprite
    {
        public string name;
        public float x, y, width, height, xAdvance, yOffset;
    }
}
