// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Meshes.Text
{
    public class TextBoxDrawProperties
    {
        public TextBoxDrawProperties() { throw new NotImplementedException(); }
        public TextBoxDrawProperties(Vector2 size, HorizontalAlignment h, VerticalAlignment v) { throw new NotImplementedException(); }
        public TextBoxDrawProperties(Layout2D.LayoutData layout, HorizontalAlignment h, VerticalAlignment v) { throw new NotImplementedException(); }
        public TextBoxDrawProperties(Layout2D.LayoutData layout, float scale, HorizontalAlignment h, VerticalAlignment v) { throw new NotImplementedException(); }
    }
}
