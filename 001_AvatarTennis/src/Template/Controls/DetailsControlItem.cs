/*
 * Draws a DetailsControl as a thumbnail image in a slice 45 percent of the width, with a column of
 * title and value lines beside it, then animates them in. The thumbnail eases from 0.9 scale up to
 * full size. Each line fades in and shrinks back from a horizontal stretch, starting 0.2 seconds
 * after the line before it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Elements;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Render.Passes;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.XBLIG.Avatar;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Xml;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Items.Game;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Logic.Definition;
using Quasar;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Player;
using Quasar.Input;

namespace AvatarTennis.Template.Controls
{
    public class DetailsControlItem : RenderItem
    {
        /// <summary>
        /// Number of grid rows used to place lines; when there are fewer lines, they are centred
        /// among these rows.
        /// </summary>
        private const int MaxLines = 7;

        private DetailsControl control;

        private RenderItem thumbItem;

        private List<RenderItem> lineItemList;
        private float startTime;

        protected override void DoUpdate()
        {
            // Moves 7 percent of the remaining gap toward full scale on each update, so a
            // thumbnail at 0.9 reaches 0.907 after one update.
            thumbItem.Transform.Scale = Vector3.Lerp(thumbItem.Transform.Scale, Vector3.One, 0.07f);

            for (int i = 0; i < lineItemList.Count; i++)
            {
                float timeSince = Timer.DefaultTimer.TimeSince(startTime) - 0.2f * i;
                float interp = GameMath.Saturate(timeSince / 0.2f);

                SceneUtils.SetAlphaRecursive(lineItemList[i], interp);
                lineItemList[i].Transform.Scale = Vector3.Lerp(new Vector3(1.15f, 1, 1), Vector3.One, interp);
            }

            base.DoUpdate();
        }

        public DetailsControlItem(DetailsControl control)
        {
            this.control = control;
            thumbItem = new RenderItem();
            thumbItem.Transform.Scale = new Vector3(0.9f);
            addChild(thumbItem);

            Layout2D.LayoutData imageData;
            Layout2D.LayoutData layout = new Layout2D.LayoutData(control.Size);

            // Splits off a slice 45 percent of the width for the image and leaves the rest in
            // layout.
            Layout2D.HorizontalFixedFloatLayout(layout, control.Size.X * 0.45f, 0, out imageData, out layout);

            if (control.ImageName != null)
            {
                var imageTexture = TextureManager.Textures[control.ImageName];

                // Puts the thumbnail 0.55 image widths left of the image slice's right edge, at
                // that edge's y.
                thumbItem.Transform.Translation = new Vector3(imageTexture.Width * -0.55f + imageData.Right.X, imageData.Right.Y, 0);
                if (control.ImageHasBorder)
                {
                    // The border frame is 20 larger than the image in each dimension.
                    var border = new BorderedRectangle(TextureManager.Textures["HUD/ImageSelectBG"], new Vector2(imageTexture.Width, imageTexture.Height) + new Vector2(20), 10);
                    thumbItem.addMesh(border);
                }

                Sized2DRectangleMesh imageMesh = new Sized2DRectangleMesh(new Vector2(imageTexture.Width, imageTexture.Height), imageTexture);
                thumbItem.addMesh(imageMesh);
            }

            lineItemList = new List<RenderItem>();
            startTime = Timer.DefaultTimer.TotalTimeSeconds;
            
            // Drops a fixed 40 percent of the control height from the text area, then a 10 unit
            // inner border is applied.
            Layout2D.HorizontalFloatFixedLayout(layout, control.Size.Y * 0.4f, 0, out _, out layout);

            Layout2D.InsideBorderLayout(layout, 10f, out layout);
            Layout2D.LayoutData lineData;

            int lines = Math.Max(control.LineCount, MaxLines);
            int margin = (MaxLines - control.LineCount) / 2;

            for (int i = 0; i < lines; i++)
            {
                Layout2D.GridLayout(layout, 1, MaxLines, 8, margin + i, out lineData);
                Layout2D.InsideVerticalBorderLayout(lineData, 5f, out lineData);

                RenderItem lineItem = new RenderItem();
                addChild(lineItem);
                lineItemList.Add(lineItem);

                // Past LineCount the getters return empty strings, not null, so those rows still
                // get text meshes with no text.
                var title = control.GetLineTitle(i);
                if (title != null)
                {
                    TextBoxMesh titleText = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(lineData, Quasar.Meshes.Text.HorizontalAlignment.Center, Quasar.Meshes.Text.VerticalAlignment.Top), 40, false);
                    titleText.Text = title;
                    lineItem.addMesh(titleText);
                    titleText.Alpha = 0;
                }

                var value = control.GetLineValue(i);
                if (value != null)
                {
                    TextBoxMesh valueText = new TextBoxMesh(BitmapFontManager.Fonts["StandardSelected"], new TextBoxDrawProperties(lineData, Quasar.Meshes.Text.HorizontalAlignment.Center, Quasar.Meshes.Text.VerticalAlignment.Top), 40, false);
                    valueText.Diffuse = Vector3.UnitX;
                    valueText.Text = value;
                    valueText.Alpha = 0;

                    // The value is shifted right by the title's measured width plus 20, so it
                    // follows the title on the same line. A null title leaves the value unshifted.
                    int offset = 0;
                    if (title != null)
                    {
                        offset = GameTemplate.StandardFont.MeasureString(title) + 20;
                    }

                    valueText.Offset += new Vector2(offset, 0);

                    lineItem.addMesh(valueText);
                }
            }
        }
    }
}
