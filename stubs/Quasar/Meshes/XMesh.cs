// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Meshes
{
    public class XMesh : Quasar.Meshes.Mesh
    {
        public XMesh(string modelName) { throw new NotImplementedException(); }
    }
}
