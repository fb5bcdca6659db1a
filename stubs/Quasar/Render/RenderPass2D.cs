// Stand-in for the engine's render pass: a list of scenes drawn into a target. Nothing is drawn;
// Render lets the visible items of its scenes run their render step.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;
using Quasar.Render.Sorters;

namespace Quasar.Render
{
    public class RenderPass2D
    {
        private readonly List<Scene> sources = new List<Scene>();
        private RenderTarget2D renderTarget;

        public RenderPass2D()
        {
        }

        public Vector4 BackgroundColor { get; set; }

        public bool MustClearColor { get; set; }

        public bool MustClearDepth { get; set; }

        public RenderTarget2D RenderTarget
        {
            get { return renderTarget; }
        }

        /// <summary>Removes the sources.</summary>
        public void Clear()
        {
            sources.Clear();
        }

        public void Render()
        {
            foreach (Scene scene in sources.ToArray())
            {
                scene.Render();
            }
        }

        public void SetRenderTarget(RenderTarget2D target)
        {
            renderTarget = target;
        }

        public void addSource(SceneRenderData source)
        {
            sources.Add(source.Scene);
        }

        public void addSource(Scene scene)
        {
            sources.Add(scene);
        }

        public void addSource(Scene scene, SimpleSorter sorter)
        {
            sources.Add(scene);
        }

        public void insertSource(int index, Scene scene)
        {
            sources.Insert(index, scene);
        }
    }
}
