// Stand-in for the engine's 2D layout helpers: rectangles given by their centre and size (y up),
// split, grown and shrunk.
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public static class Layout2D
    {
        /// <summary>Cell number index (row by row from the top left) of a grid of columns by rows.</summary>
        public static void GridLayout(Layout2D.LayoutData layout, int columns, int rows, float margin, int index, out Layout2D.LayoutData result)
        {
            Vector2 cell = new Vector2((layout.size.X - margin * (columns - 1)) / columns,
                (layout.size.Y - margin * (rows - 1)) / rows);
            int column = index % columns;
            int row = index / columns;
            Vector2 topLeft = layout.position + new Vector2(-layout.size.X, layout.size.Y) * 0.5f;
            result = new LayoutData(topLeft + new Vector2(column * (cell.X + margin) + cell.X * 0.5f,
                -(row * (cell.Y + margin) + cell.Y * 0.5f)), cell);
        }

        /// <summary>Wider by amount, the right edge staying where it is.</summary>
        public static void GrowLeft(Layout2D.LayoutData layout, float amount, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position - new Vector2(amount * 0.5f, 0f), layout.size + new Vector2(amount, 0f));
        }

        /// <summary>Wider by amount, the left edge staying where it is.</summary>
        public static void GrowRight(Layout2D.LayoutData layout, float amount, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position + new Vector2(amount * 0.5f, 0f), layout.size + new Vector2(amount, 0f));
        }

        /// <summary>Taller by amount, the bottom edge staying where it is.</summary>
        public static void GrowUp(Layout2D.LayoutData layout, float amount, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position + new Vector2(0f, amount * 0.5f), layout.size + new Vector2(0f, amount));
        }

        /// <summary>A part fixedSize wide on the left, a margin, and the rest on the right.</summary>
        public static void HorizontalFixedFloatLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData fixedPart, out Layout2D.LayoutData floatPart)
        {
            SplitHorizontal(layout, fixedSize, margin, out fixedPart, out floatPart);
        }

        /// <summary>The rest on the left, a margin, and a part fixedSize wide on the right.</summary>
        public static void HorizontalFloatFixedLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData floatPart, out Layout2D.LayoutData fixedPart)
        {
            SplitHorizontal(layout, layout.size.X - fixedSize - margin, margin, out floatPart, out fixedPart);
        }

        /// <summary>A part fixedSize high at the top, a margin, and the rest below.</summary>
        public static void VerticalFixedFloatLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData fixedPart, out Layout2D.LayoutData floatPart)
        {
            SplitVertical(layout, fixedSize, margin, out fixedPart, out floatPart);
        }

        /// <summary>The rest at the top, a margin, and a part fixedSize high at the bottom.</summary>
        public static void VerticalFloatFixedLayout(Layout2D.LayoutData layout, float fixedSize, float margin, out Layout2D.LayoutData floatPart, out Layout2D.LayoutData fixedPart)
        {
            SplitVertical(layout, layout.size.Y - fixedSize - margin, margin, out floatPart, out fixedPart);
        }

        public static void InsideBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position, layout.size - new Vector2(border * 2f));
        }

        public static void InsideHorizontalBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position, layout.size - new Vector2(border * 2f, 0f));
        }

        public static void InsideVerticalBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position, layout.size - new Vector2(0f, border * 2f));
        }

        public static void OutsideBorderLayout(Layout2D.LayoutData layout, float border, out Layout2D.LayoutData result)
        {
            result = new LayoutData(layout.position, layout.size + new Vector2(border * 2f));
        }

        /// <summary>The largest rectangle of that width/height ratio centred inside the layout.</summary>
        public static void KeepAspectRatio(Layout2D.LayoutData layout, float aspectRatio, out Layout2D.LayoutData result)
        {
            float width = Math.Min(layout.size.X, layout.size.Y * aspectRatio);
            result = new LayoutData(layout.position, new Vector2(width, width / aspectRatio));
        }

        private static void SplitHorizontal(LayoutData layout, float leftWidth, float margin, out LayoutData left, out LayoutData right)
        {
            float x = layout.position.X - layout.size.X * 0.5f;
            float rightWidth = layout.size.X - leftWidth - margin;
            left = new LayoutData(new Vector2(x + leftWidth * 0.5f, layout.position.Y), new Vector2(leftWidth, layout.size.Y));
            right = new LayoutData(new Vector2(x + leftWidth + margin + rightWidth * 0.5f, layout.position.Y), new Vector2(rightWidth, layout.size.Y));
        }

        private static void SplitVertical(LayoutData layout, float topHeight, float margin, out LayoutData top, out LayoutData bottom)
        {
            float y = layout.position.Y + layout.size.Y * 0.5f;
            float bottomHeight = layout.size.Y - topHeight - margin;
            top = new LayoutData(new Vector2(layout.position.X, y - topHeight * 0.5f), new Vector2(layout.size.X, topHeight));
            bottom = new LayoutData(new Vector2(layout.position.X, y - topHeight - margin - bottomHeight * 0.5f), new Vector2(layout.size.X, bottomHeight));
        }

        /// <summary>A rectangle: its centre and its size.</summary>
        public struct LayoutData
        {
            public Vector2 position;
            public Vector2 size;

            public LayoutData(Vector2 size)
            {
                this.position = Vector2.Zero;
                this.size = size;
            }

            public LayoutData(Vector2 position, Vector2 size)
            {
                this.position = position;
                this.size = size;
            }

            public float Height
            {
                get { return size.Y; }
            }

            public float Width
            {
                get { return size.X; }
            }

            /// <summary>The middle of the right edge.</summary>
            public Vector2 Right
            {
                get { return position + new Vector2(size.X * 0.5f, 0f); }
            }
        }
    }
}
