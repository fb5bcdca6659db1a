// Stand-in for the engine's scene file loader: the scene art is missing, so a scene file becomes a
// blank placeholder element under the parent.
using Quasar.Global;
using Quasar.Meshes;

namespace Quasar.Xml
{
    public static class ElementLoader
    {
        public static void Load(string sceneFile, Element parent)
        {
            parent.addChild(new RenderItem(new XMesh(sceneFile)));
        }
    }
}
