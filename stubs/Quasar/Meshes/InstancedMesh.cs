// Stand-in for the engine's instanced model mesh: a placeholder that draws no instances.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes
{
    public class InstancedMesh : Quasar.Meshes.Mesh
    {
        public InstancedMesh(string modelName, int maxInstances)
        {
        }

        public void AddInstance(Matrix world, bool visible)
        {
        }

        public void ClearInstances()
        {
        }

        public void UpdateData()
        {
        }
    }
}
