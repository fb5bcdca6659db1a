// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Elements;

namespace Quasar.Global
{
    public class Scene : System.IDisposable
    {
        public Vector3 AmbientLight { get; set; }
        public Camera Camera { get; set; }
        public bool Enabled { get; set; }
        public void Add(Element element) { throw new NotImplementedException(); }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public void Remove(Element element) { throw new NotImplementedException(); }
        public virtual void Render() { throw new NotImplementedException(); }
        public virtual void Update() { throw new NotImplementedException(); }
        public void addLight(Light light) { throw new NotImplementedException(); }
    }
}
