// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Textures
{
    public static class TextureManager
    {
        public static Dictionary<string, Texture2D> Textures { get; }
    }
}
