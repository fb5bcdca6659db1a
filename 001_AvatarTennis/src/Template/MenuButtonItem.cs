/*
 * Draws a menu button as two centred text meshes, a normal one and a red selected one, and shows
 * only the selected one while the button has focus. When focus is gained, a short wobble restarts:
 * a fast rotation about the X axis that fades out over half a second. Interaction plays the
 * interaction sound, and Dispose unhooks that handler from the button.
 */
using System;
using Quasar;
using Quasar.Meshes.Text;
using Quasar.GUI.Controls.GroupControls;
using Quasar.GUI.Elements;
using Quasar.Global;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Template;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.Meshes;
using Microsoft.Xna.Framework.Input;
namespace AvatarTennis.Template
{
    /// <summary>
    /// Group control element for a button.
    /// </summary>
    public class MenuButtonItem : GroupControlElement
    {
        private Button button;
        protected TextBoxMesh text;
        protected TextBoxMesh selectedText;
        private RenderItem textItem;

        /// <summary>
        /// Focus state from the previous update, so the wobble restarts only on the frame in which
        /// focus is gained.
        /// </summary>
        private bool wasFocused;
        /// <summary>
        /// Also set at construction, so a new item wobbles during its first half second.
        /// </summary>
        private float wobbleStart;


        /// <summary>
        /// Initializes a new instance of this group control element.
        /// </summary>
        /// <param name="button"/>
        public MenuButtonItem(Button button)
            : base(button)
        {
            text = new TextBoxMesh(GameTemplate.StandardFont,
                new TextBoxDrawProperties(button.Size, HorizontalAlignment.Center, VerticalAlignment.Top), 64, true);
            selectedText = new TextBoxMesh(BitmapFontManager.Fonts["StandardSelected"],
                new TextBoxDrawProperties(button.Size, HorizontalAlignment.Center, VerticalAlignment.Top), 64, true);
            // Diffuse (1, 0, 0) tints the selected text red.
            selectedText.Diffuse = Vector3.UnitX;

            text.StringBuilder.Append(button.Text);
            selectedText.StringBuilder.Append(button.Text);
            // Both meshes sit in one child item, so they share placement and only their alpha
            // decides which is seen.
            textItem = new RenderItem();
            addChild(textItem);
            textItem.addMesh(text);
            textItem.addMesh(selectedText);

            this.button = button;
            button.OnInteraction += OnInteraction;
            text.Text = button.Text;
            wobbleStart = Timer.DefaultTimer.TotalTimeSeconds;
        }

        /// <summary>
        /// Event that occurs when this button is interacted with.
        /// </summary>
        /// <param name="buttonPressed">The button.</param>
        /// <param name="whoPressed">The player index responsible.</param>
        protected virtual void OnInteraction(Button buttonPressed, PlayerIndex whoPressed)
        {
            GameTemplate.InteractionAudio.Start();
        }

        /// <summary>
        /// Perform update logic
        /// </summary>
        protected override void DoUpdate()
        {
            text.Alpha = button.Focused ? 0f : 1f;
            // Always the inverse of the normal text's alpha, clamped to 0..1.
            selectedText.Alpha = (1f - text.Alpha).Saturate();
            if (button.Focused && !wasFocused)
            {
                wobbleStart = Timer.DefaultTimer.TotalTimeSeconds;
            }
            // Energy falls linearly from 1 to 0 over 0.5 s after wobbleStart. Example: 0.2 s in
            // gives 1 - 0.4 = 0.6.
            float wobbleEnergy = 1f - ((Timer.DefaultTimer.TotalTimeSeconds - wobbleStart) * 2f).Saturate();
            // Peak tilt is π/16 (11.25 degrees) times the energy, oscillating at 24 rad/s, about
            // 3.8 Hz.
            Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitX, MathHelper.PiOver2 * 0.125f * (float)Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 24f) * wobbleEnergy);
            wasFocused = button.Focused;
            base.DoUpdate();
        }

        /// <summary>
        /// This graphic as an element.
        /// </summary>
        public Element Element
        {
            get { return this; }
        }

        /// <summary>
        /// Disposes of this buttons graphic's resources.
        /// </summary>
        public override void Dispose()
        {
            if (button != null)
            {
                button.OnInteraction -= OnInteraction;
            }
            // Cleared so that a repeated Dispose skips the unsubscribe.
            button = null;
            base.Dispose();
        }
    }
}
