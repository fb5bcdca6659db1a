// Stand-in for the engine's scene element: a node with a transform, child elements and behaviors,
// updated once a frame by its scene. Nothing is drawn.
using System;
using System.Collections.Generic;
using Quasar.Global;

namespace Quasar
{
    public class Element : IDisposable
    {
        protected Transform transform = new Transform();
        private readonly List<Element> children = new List<Element>();
        private readonly List<Behavior> behaviors = new List<Behavior>();
        private bool disposed;

        public Transform Transform
        {
            get { return transform; }
        }

        public bool Visible { get; set; } = true;

        /// <summary>Its texts go to standard output as the HUD's do (the game's own GUI controls).</summary>
        internal bool ShowsTexts { get; set; }

        internal List<Element> Children
        {
            get { return children; }
        }

        private protected bool IsDisposed
        {
            get { return disposed; }
        }

        /// <summary>Disposes the children once; an override may call it again.</summary>
        public virtual void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            foreach (Element child in children.ToArray())
            {
                child.Dispose();
            }
        }

        /// <summary>Runs every frame, visible or not.</summary>
        internal void Update()
        {
            DoUpdate();
        }

        /// <summary>Runs the behaviors, then updates the children.</summary>
        protected virtual void DoUpdate()
        {
            foreach (Behavior behavior in behaviors.ToArray())
            {
                behavior.DoUpdate(this);
            }

            foreach (Element child in children.ToArray())
            {
                child.Update();
            }
        }

        public void addBehavior(Behavior behavior)
        {
            behaviors.Add(behavior);
        }

        public void addChild(Element child)
        {
            children.Add(child);
            child.Transform.Parent = transform;
        }

        /// <summary>For layouts that place a child before others.</summary>
        internal void addChildAt(int index, Element child)
        {
            children.Insert(index, child);
            child.Transform.Parent = transform;
        }
    }
}
