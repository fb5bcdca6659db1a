// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes
{
    public class InstancedMesh : Quasar.Meshes.Mesh
    {
        public InstancedMesh(string modelName, int maxInstances) { throw new NotImplementedException(); }
        public void AddInstance(Matrix world, bool visible) { throw new NotImplementedException(); }
        public void ClearInstances() { throw new NotImplementedException(); }
        public void UpdateData() { throw new NotImplementedException(); }
    }
}
