// Stand-in for the engine's model mesh: a placeholder for any model name; nothing is drawn.
namespace Quasar.Meshes
{
    public class XMesh : Quasar.Meshes.Mesh
    {
        public XMesh(string modelName)
        {
        }
    }
}
