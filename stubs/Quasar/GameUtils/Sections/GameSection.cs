// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;
using Quasar.Render;

namespace Quasar.GameUtils.Sections
{
    public abstract class GameSection : System.IDisposable
    {
        protected GameSection(int id) { throw new NotImplementedException(); }
        protected RenderPass2D mainRenderPass;
        public int Id { get; }
        public RenderPass2D MainRenderPass { get; }
        public void AddExtraRenderProcess(RenderProcess process) { throw new NotImplementedException(); }
        public void AddScene(Scene scene) { throw new NotImplementedException(); }
        public void AddScene(Scene scene, bool b) { throw new NotImplementedException(); }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public virtual void InitSection() { throw new NotImplementedException(); }
        public virtual void MainLoop() { throw new NotImplementedException(); }
        protected virtual void initRenderProcesses() { throw new NotImplementedException(); }
        protected virtual void initScenes() { throw new NotImplementedException(); }
    }
}
