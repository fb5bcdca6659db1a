// Stand-in for the engine's game section: one screen of the game with its scenes and its main
// render pass. The game runs one section at a time, plus extra ones (the menus' background).
using System.Collections.Generic;
using Quasar.Global;
using Quasar.Render;

namespace Quasar.GameUtils.Sections
{
    public abstract class GameSection : System.IDisposable
    {
        protected RenderPass2D mainRenderPass;

        private readonly int id;
        private readonly List<Scene> scenes = new List<Scene>();
        private readonly List<Scene> updatedScenes = new List<Scene>();
        private readonly List<RenderProcess> renderProcesses = new List<RenderProcess>();
        private bool initialized;

        protected GameSection(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
        }

        public RenderPass2D MainRenderPass
        {
            get { return mainRenderPass; }
        }

        internal bool IsInitialized
        {
            get { return initialized; }
        }

        /// <summary>A render process of its own (a render target) that runs with this section.</summary>
        public void AddExtraRenderProcess(RenderProcess process)
        {
            renderProcesses.Add(process);
        }

        /// <summary>A scene of this section, updated with it every frame while enabled.</summary>
        public void AddScene(Scene scene)
        {
            AddScene(scene, true);
        }

        /// <summary>A scene of this section; update says whether the section updates it (else its owner does).</summary>
        public void AddScene(Scene scene, bool update)
        {
            scenes.Add(scene);
            if (update)
                updatedScenes.Add(scene);
        }

        /// <summary>Forgets the scenes and processes; whoever made them disposes them.</summary>
        public virtual void Dispose()
        {
            scenes.Clear();
            updatedScenes.Clear();
            renderProcesses.Clear();
        }

        public virtual void InitSection()
        {
            initScenes();
            initRenderProcesses();
            initialized = true;
        }

        /// <summary>The section's own work each frame (its scenes are updated by the game loop after it).</summary>
        public virtual void MainLoop()
        {
        }

        /// <summary>The main render pass draws the scenes added so far.</summary>
        protected virtual void initRenderProcesses()
        {
            mainRenderPass = new RenderPass2D();
            foreach (Scene scene in scenes)
                mainRenderPass.addSource(scene);
        }

        protected virtual void initScenes()
        {
        }

        /// <summary>Runs the render processes, then the main pass (which draw nothing).</summary>
        internal void Render()
        {
            foreach (RenderProcess process in renderProcesses.ToArray())
                process.Render();
            if (mainRenderPass != null)
                mainRenderPass.Render();
        }

        internal void UpdateScenes()
        {
            foreach (Scene scene in updatedScenes.ToArray())
            {
                if (scene.Enabled)
                    scene.Update();
            }
        }
    }
}
