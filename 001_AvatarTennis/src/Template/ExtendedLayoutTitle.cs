/*
 * Shows a layout's title as a text box that is 80% of the GUI width and height, centred
 * horizontally and aligned to the top, using the template's title font and colour.
 */
using Quasar;
using Quasar.Meshes.Text;
using Quasar.GUI;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.GameUtils.Template;

namespace AvatarTennis.Template
{
    class ExtendedLayoutTitle : RenderItem
    {
        TextBoxMesh text;
        Layout layout;

        Vector3 targetPos;

        public ExtendedLayoutTitle(Layout layout)
        {
            text = new TextBoxMesh(GameTemplate.TitleFont,
                new TextBoxDrawProperties(new Vector2(Engine.GUIWidth * 0.8f, Engine.GUIHeight * 0.8f), 
                    HorizontalAlignment.Center, VerticalAlignment.Top), 40, true);

            this.layout = layout;

            // The title is copied once here, so later changes to layout.Title do not reach the
            // text box.
            text.Text = layout.Title;

            addMesh(text);

            Diffuse = GameTemplate.TitleColor;
        }
    }
}
