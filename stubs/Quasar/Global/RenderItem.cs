// Stand-in for the engine's render item: an element that carries meshes. Nothing is drawn; the
// meshes keep the state the game reads back.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.Global
{
    public class RenderItem : Quasar.Element
    {
        private readonly List<Mesh> meshes = new List<Mesh>();

        public RenderItem()
        {
        }

        public RenderItem(Mesh mesh)
        {
            addMesh(mesh);
        }

        public float Alpha { get; set; } = 1f;

        public Vector3 Diffuse { get; set; } = Vector3.One;

        /// <summary>The first mesh.</summary>
        public Mesh Mesh
        {
            get { return meshes.Count > 0 ? meshes[0] : null; }
        }

        internal List<Mesh> Meshes
        {
            get { return meshes; }
        }

        /// <summary>The text shown on the HUD last, so a line is printed only on a change.</summary>
        internal string HudText { get; set; }

        /// <summary>Draws nothing.</summary>
        protected virtual void DoRender()
        {
        }

        internal void Render()
        {
            DoRender();
        }

        public void addMesh(Mesh mesh)
        {
            meshes.Add(mesh);
        }

        public void clearMeshes()
        {
            meshes.Clear();
        }

        /// <summary>Disposes the meshes that hold something, then the children.</summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                foreach (Mesh mesh in meshes)
                {
                    IDisposable disposable = mesh as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }

            base.Dispose();
        }
    }
}
