// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.GUI
{
    public abstract class Control : System.IDisposable
    {
        protected Control(Layout layout) { throw new NotImplementedException(); }
        public virtual string ControlType { get; }
        public Layout Layout { get; }
        public Vector2 Position { get; set; }
        public Vector2 Size { get; set; }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public virtual void Update() { throw new NotImplementedException(); }
    }
}
