// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Elements
{
    public class Light : Quasar.Element
    {
        public Light() { throw new NotImplementedException(); }
        public Light(Vector3 diffuse) { throw new NotImplementedException(); }
        public Vector3 Diffuse { get; set; }
        public float Falloff { get; set; }
        public float Range { get; set; }
        public Vector3 Specular { get; set; }
        public void UpdateRotationFromTranslation() { throw new NotImplementedException(); }
    }
}
