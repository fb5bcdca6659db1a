using Microsoft.Xna.Framework;
using Quasar.GameUtils.Template;
using Quasar.Global;
using Quasar.Language;
using Quasar.Meshes.Text;

namespace Quasar.GameUtils.XBLIG.CrossPromotion.Template
{
    /// <summary>
    /// The element of a CrossPromotionList: one line per partner game of the current page (its
    /// name and whether it is unlocked), then the player's own code for this game when there is
    /// one. The lines are rebuilt whenever the list changes.
    /// </summary>
    public class CrossPromotionListNode : RenderItem
    {
        CrossPromotionList list;
        TextMesh[] lines;
        TextMesh codeLine;

        public CrossPromotionListNode(CrossPromotionList list)
        {
            this.list = list;

            // One line per item a page can hold, spread over the list's height from the top.
            lines = new TextMesh[list.ItemsPerPage];
            float lineHeight = list.Size.Y / (list.ItemsPerPage + 1);
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(HorizontalAlignment.Center));
                lines[i].Offset = list.Position + new Vector2(0f, list.Size.Y * 0.5f - lineHeight * (i + 0.5f));
                addMesh(lines[i]);
            }

            codeLine = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(HorizontalAlignment.Center));
            codeLine.Offset = list.Position + new Vector2(0f, list.Size.Y * -0.5f + lineHeight * 0.5f);
            addMesh(codeLine);

            list.OnChange += Refresh;
            Refresh();
        }

        void Refresh()
        {
            var items = list.GetCurrentItems();
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].Text = i < items.Count
                    ? items[i].Game.Name + ": " + LanguageExtender.Translate(items[i].Unlocked ? "CROSS_PROMOTION_UNLOCKED" : "CROSS_PROMOTION_LOCKED")
                    : string.Empty;
            }

            string code;
            codeLine.Text = list.GetCurrentCode(out code) && !string.IsNullOrEmpty(code)
                ? string.Format(LanguageExtender.Translate("CROSS_PROMOTION_YOUR_CODE_{0}"), code)
                : string.Empty;
        }

        public override void Dispose()
        {
            if (list != null)
            {
                list.OnChange -= Refresh;
                list = null;
            }

            base.Dispose();
        }
    }
}
