// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Material;

namespace Quasar.Meshes
{
    public class Material
    {
        public float AlphaTest { get; set; }
        public Vector4 DiffuseWithAlpha { get; set; }
        public Priority RenderPriority { get; set; }
        public void AddFloatParameter(float value) { throw new NotImplementedException(); }
        public float GetFloatParameter(int index) { throw new NotImplementedException(); }
        public void SetFloatParameter(int index, float value) { throw new NotImplementedException(); }
        public void SetForcedAlpha(bool forced) { throw new NotImplementedException(); }
    }
}
