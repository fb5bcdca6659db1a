// Stand-in for the engine's render source: a scene and the viewport it would be drawn into.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render
{
    public class SceneRenderData
    {
        public SceneRenderData(Scene scene)
        {
            Scene = scene;
        }

        internal Scene Scene { get; }

        public Viewport Viewport { get; set; }
    }
}
