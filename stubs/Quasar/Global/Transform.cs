// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public class Transform
    {
        public Matrix Matrix { get; set; }
        public Quaternion Rotation { get; set; }
        public Vector3 Scale { get; set; }
        public Vector3 Translation { get; set; }
        public Matrix WorldMatrix { get; }
        public Vector3 WorldTranslation { get; }
        public void FromXml(XElement element) { throw new NotImplementedException(); }
    }
}
