// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;

namespace Quasar
{
    public class Element : System.IDisposable
    {
        protected Transform transform;
        public Transform Transform { get; }
        public bool Visible { get; set; }
        public virtual void Dispose() { throw new NotImplementedException(); }
        protected virtual void DoUpdate() { throw new NotImplementedException(); }
        public void addBehavior(Behavior behavior) { throw new NotImplementedException(); }
        public void addChild(Element child) { throw new NotImplementedException(); }
    }
}
