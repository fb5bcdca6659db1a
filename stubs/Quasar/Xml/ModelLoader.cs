// Stand-in for the engine's model definition loader: the model art is missing, so any model is a
// blank placeholder item.
using Quasar.Global;
using Quasar.Meshes;

namespace Quasar.Xml
{
    public static class ModelLoader
    {
        public static RenderItem LoadModelDefinition(string directory, string name)
        {
            return new RenderItem(new XMesh(name));
        }
    }
}
