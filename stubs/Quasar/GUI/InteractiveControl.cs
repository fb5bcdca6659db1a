// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Input;

namespace Quasar.GUI
{
    public abstract class InteractiveControl : Quasar.GUI.Control
    {
        protected InteractiveControl(Layout layout) : base(layout) { throw new NotImplementedException(); }
        public virtual bool CheckClick(PointDevice pointDevice, PointStatus status, int index, Vector2 position) { throw new NotImplementedException(); }
    }
}
