/*
 * Extends the menu button with a value shown beside its label. Both label meshes are rewritten to
 * the selector text followed by ": ", and a third red mesh, offset by the label's width, shows the
 * current option. The value is refreshed after every base update. Both changing and pressing the
 * selector play the selector sound in place of the interaction sound.
 */
using Quasar;
using Quasar.Meshes.Text;
using Quasar.GUI.Controls.GroupControls;
using System.Text;
using Quasar.Utils;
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
    /// Group control element for a selector.
    /// </summary>
    public class MenuSelectorItem : MenuButtonItem
    {
        private Selector selector;
        private TextBoxMesh valueText;


        /// <summary>
        /// Initializes a new instance of this group control element.
        /// </summary>
        /// <param name="selector"/>
        public MenuSelectorItem(Selector selector)
            : base(selector)
        {
            selector.OnChange += OnChange;
            this.selector = selector;
            // Clears the text the base constructor appended before writing the label with its
            // colon.
            text.StringBuilder.Length = 0;
            text.StringBuilder.Append(selector.Text);
            text.StringBuilder.Append(": ");
            selectedText.StringBuilder.Length = 0;
            selectedText.StringBuilder.Append(text.StringBuilder.ToString());

            BitmapFont selectedFont = BitmapFontManager.Fonts["StandardSelected"];
            valueText = new TextBoxMesh(selectedFont,
                new TextBoxDrawProperties(selector.Size, HorizontalAlignment.Center, VerticalAlignment.Top), 4, true);
            valueText.Diffuse = Vector3.UnitX;
            // Placed right after the label, measured in the same selected font the value is drawn
            // with.
            valueText.Offset = new Vector2(selectedFont.MeasureString(text.StringBuilder.ToString()), 0f);

            addMesh(valueText);
            // Filled once here so the value shows before the first update.
            updateData();
        }

        private void OnChange(Selector selectorChanged, int selection, string value)
        {
            GameTemplate.SelectorAudio.Start();
        }

        /// <summary>
        /// Event that occurs when this button is interacted with.
        /// </summary>
        /// <param name="buttonPressed">The button.</param>
        /// <param name="whoPressed">The player index responsible.</param>
        protected override void OnInteraction(Button buttonPressed, PlayerIndex whoPressed)
        {
            // Does not call the base handler, so no interaction sound plays for selectors.
            GameTemplate.SelectorAudio.Start();
        }

        private void updateData()
        {
            valueText.StringBuilder.Length = 0;
            valueText.StringBuilder.Append(selector.CurrentOptionValue);
        }


        /// <summary>
        /// Perform update logic
        /// </summary>
        protected override void DoUpdate()
        {
            base.DoUpdate();
            // Reads CurrentOptionValue on every update, so a change from any source appears in the
            // next frame.
            updateData();
        }


        /// <summary>
        /// Disposes of this buttons graphic's resources.
        /// </summary>
        public override void Dispose()
        {
            if (selector != null)
            {
                selector.OnChange -= OnChange;
            }
            // The base Dispose then unhooks OnInteraction from the same control.
            selector = null;
            base.Dispose();
        }
    }
}
