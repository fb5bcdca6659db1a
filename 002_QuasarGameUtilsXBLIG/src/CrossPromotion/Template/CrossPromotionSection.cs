using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;

namespace Quasar.GameUtils.XBLIG.CrossPromotion.Template
{
    /// <summary>
    /// The bonus-content screen: the partner games with the player's unlocks, four a page
    /// (CrossPromotionList); A enters a code, B goes back to the return section.
    /// </summary>
    public class CrossPromotionSection : GUISection
    {
        int returnSectionId;

        public CrossPromotionSection(PlayerIndex player, int sectionId, int returnSectionId, string templateName)
            : base(sectionId, new Layout("CrossPromotion", LanguageExtender.Translate("CROSS_PROMOTION_TITLE"), templateName))
        {
            this.returnSectionId = returnSectionId;

            CrossPromotionList list = new CrossPromotionList(4, Layout, player);
            // The list reads B itself; leaving is always allowed.
            list.OnCancel += () => true;
            list.OnCancelled += Back;
            Layout.AddControl(list);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Accept, LanguageExtender.Translate("CROSS_PROMOTION_ENTER_CODE_TITLE"));
            instructions.AddInstructions(InputManager.MenuInputCodes.Cancel, LanguageExtender.Translate("BACK"));
            Layout.AddControl(instructions);
        }

        void Back()
        {
            BaseGame.Instance.NextGameSectionId = returnSectionId;
        }
    }
}
