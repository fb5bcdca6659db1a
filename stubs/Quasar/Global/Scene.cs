// Stand-in for the engine's scene: the elements and camera of one view, updated each frame. Lights
// are not kept: rendering draws nothing; it only lets visible render items run their render step.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Elements;

namespace Quasar.Global
{
    public class Scene : IDisposable
    {
        private readonly List<Element> elements = new List<Element>();

        public Vector3 AmbientLight { get; set; }

        public Camera Camera { get; set; }

        public bool Enabled { get; set; } = true;

        internal List<Element> Elements
        {
            get { return elements; }
        }

        public void Add(Element element)
        {
            elements.Add(element);
        }

        public void Remove(Element element)
        {
            elements.Remove(element);
        }

        public void addLight(Light light)
        {
        }

        public virtual void Update()
        {
            foreach (Element element in elements.ToArray())
            {
                element.Update();
            }
        }

        public virtual void Render()
        {
            foreach (Element element in elements.ToArray())
            {
                Render(element);
            }
        }

        public virtual void Dispose()
        {
            foreach (Element element in elements.ToArray())
            {
                element.Dispose();
            }

            elements.Clear();
        }

        private static void Render(Element element)
        {
            if (!element.Visible)
            {
                return;
            }

            RenderItem item = element as RenderItem;
            if (item != null)
            {
                item.Render();
            }

            foreach (Element child in element.Children.ToArray())
            {
                Render(child);
            }
        }
    }
}
