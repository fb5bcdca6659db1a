// Stand-in for the engine's texture manager. Every texture is a blank placeholder: a Texture2D
// object made without a graphics device (its constructor needs one, and tests have none), so it
// reads Width and Height 0 and is never drawn.
using System;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Textures
{
    public static class TextureManager
    {
        private static readonly PlaceholderDictionary<Texture2D> textures = new PlaceholderDictionary<Texture2D>(CreateBlank);

        public static PlaceholderDictionary<Texture2D> Textures
        {
            get { return textures; }
        }

        private static Texture2D CreateBlank(string name)
        {
            Texture2D texture = (Texture2D)RuntimeHelpers.GetUninitializedObject(typeof(Texture2D));
            // It holds no device resource, so there is nothing to finalize.
            GC.SuppressFinalize(texture);
            texture.Name = name;
            return texture;
        }
    }
}
