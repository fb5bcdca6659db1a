// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.Global
{
    public class RenderItem : Quasar.Element
    {
        public RenderItem() { throw new NotImplementedException(); }
        public RenderItem(Mesh mesh) { throw new NotImplementedException(); }
        public float Alpha { get; set; }
        public Vector3 Diffuse { get; set; }
        public Mesh Mesh { get; }
        protected virtual void DoRender() { throw new NotImplementedException(); }
        public void addMesh(Mesh mesh) { throw new NotImplementedException(); }
        public void clearMeshes() { throw new NotImplementedException(); }
    }
}
