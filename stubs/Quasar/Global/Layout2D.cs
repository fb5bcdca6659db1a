// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public static class Layout2D
    {
        public static void GridLayout(Layout2D.LayoutData layout, int columns, int rows, float margin, int index, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void GrowLeft(Layout2D.LayoutData layout, float amount, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void GrowRight(Layout2D.LayoutData layout, float amount, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void GrowUp(Layout2D.LayoutData layout, float amount, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void HorizontalFixedFloatLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData fixedPart, out Layout2D.LayoutData floatPart) { throw new NotImplementedException(); }
        public static void HorizontalFloatFixedLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData floatPart, out Layout2D.LayoutData fixedPart) { throw new NotImplementedException(); }
        public static void InsideBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void InsideHorizontalBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void InsideVerticalBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void KeepAspectRatio(Layout2D.LayoutData layout, float aspectRatio, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void OutsideBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result) { throw new NotImplementedException(); }
        public static void VerticalFixedFloatLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData fixedPart, out Layout2D.LayoutData floatPart) { throw new NotImplementedException(); }
        public static void VerticalFloatFixedLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData floatPart, out Layout2D.LayoutData fixedPart) { throw new NotImplementedException(); }

        public struct LayoutData
        {
            public LayoutData(Vector2 size) { throw new NotImplementedException(); }
            public LayoutData(Vector2 position, Vector2 size) { throw new NotImplementedException(); }
            public Vector2 position;
            public Vector2 size;
            public float Height { get; }
            public Vector2 Right { get; }
            public float Width { get; }
        }
    }
}
