// Stand-in for the engine's post-process scene: a full-screen quad over a source texture with a
// shader. Nothing is drawn; the quad's material keeps its parameters.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Shaders;

namespace Quasar.Scenes
{
    public class PostprocessScene : Quasar.Global.Scene
    {
        private readonly Mesh postProcess;

        public PostprocessScene(Texture2D source, Shader shader)
        {
            postProcess = new Sized2DRectangleMesh(Engine.GUISize, source);
            postProcess.Shader = shader;
            Add(new RenderItem(postProcess));
        }

        public Mesh PostProcess
        {
            get { return postProcess; }
        }
    }
}
