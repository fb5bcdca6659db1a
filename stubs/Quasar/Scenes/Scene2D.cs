// Stand-in for the engine's 2D scene: GUI-sized space (origin at the centre, y up) seen by an
// orthographic camera. The texts its visible items show (in the GUI's layout scene, only those of
// the game's own controls) go to standard output as "HUD: <text>", a line when an item first shows
// or its text changes.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Elements;
using Quasar.Global;
using Quasar.GUI;
using Quasar.Meshes;

namespace Quasar.Scenes
{
    public class Scene2D : Quasar.Global.Scene
    {
        private readonly Camera camera2D = new Camera2DElement();

        public Camera Camera2D
        {
            get { return camera2D; }
        }

        public override void Update()
        {
            base.Update();

            foreach (Element element in Elements)
            {
                PrintTexts(element, true, PrintsAllTexts);
            }
        }

        /// <summary>False where only the game's own controls show their texts here (the GUI's layout scene).</summary>
        protected virtual bool PrintsAllTexts
        {
            get { return true; }
        }

        private static void PrintTexts(Element element, bool shown, bool print)
        {
            shown &= element.Visible;
            print |= element.ShowsTexts;

            RenderItem item = element as RenderItem;
            if (item != null && print)
            {
                string text = shown ? ShownText(item) : null;
                if (text != null && text != item.HudText)
                {
                    GuiOutput.Hud(text);
                }

                item.HudText = text;
            }

            foreach (Element child in element.Children)
            {
                PrintTexts(child, shown, print);
            }
        }

        /// <summary>The item's non-empty texts in the order of its meshes, or null.</summary>
        private static string ShownText(RenderItem item)
        {
            List<string> texts = new List<string>();
            foreach (Mesh mesh in item.Meshes)
            {
                string text = mesh.ShownText;
                if (!string.IsNullOrEmpty(text))
                {
                    texts.Add(text);
                }
            }

            return texts.Count > 0 ? string.Join(" | ", texts) : null;
        }

        private class Camera2DElement : Camera
        {
            internal override Matrix View
            {
                get { return Matrix.Identity; }
            }

            internal override Matrix Projection
            {
                get { return Matrix.CreateOrthographic(Engine.GUIWidth, Engine.GUIHeight, -1000f, 1000f); }
            }
        }
    }
}
