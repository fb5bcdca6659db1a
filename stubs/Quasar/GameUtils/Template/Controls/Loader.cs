// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    public abstract class Loader : Quasar.GUI.Control
    {
        protected Loader(Layout layout) : base(layout) { throw new NotImplementedException(); }
        public ELoadState LoadState { get; }
        public event Action<Exception> LoadError;
        public event Action LoadFinished;
        protected virtual void Load() { throw new NotImplementedException(); }
        protected virtual void PostLoad() { throw new NotImplementedException(); }
        public virtual void startLoading() { throw new NotImplementedException(); }
    }
}
