// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Quasar.Global
{
    public class Engine
    {
        public static float AspectRatio { get; }
        public static Int2 BackBufferSize { get; }
        public static ContentManager ContentManager { get; }
        public static float GUIHeight { get; }
        public static Vector2 GUISize { get; }
        public static float GUIWidth { get; }
        public static Engine Instance { get; }
        public object RenderLock { get; }
        public void ClearRenderTarget(RenderTarget2D target, Color color) { throw new NotImplementedException(); }
    }
}
