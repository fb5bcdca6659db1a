/*
 * Career gym screen where the player spends skill points through a PlayerSkillsControl. Confirming
 * or cancelling both write the control's per-category values into the career player and return to
 * the Career section. Because the write first gives back every spent point and then re-spends
 * them, the saved distribution always matches the control, whatever was spent before.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Template.Controls;
using AvatarTennis.Logic;

namespace AvatarTennis.Sections
{
    class CareerGymSection : GUISection
    {
        PlayerSkillsControl skills;

        /// <summary>
        /// Builds the CareerGymSection
        /// </summary>
        public CareerGymSection()
            : base(ExtendedGameState.CareerGym, new Layout("", LanguageManager.Texts["GYM"],
                Template.ExtendedGameTemplate.Template))
        {
            // The control's current values are the only source applySkillPoints reads. Nothing
            // here copies them back from the career data.
            skills = new PlayerSkillsControl(Layout);
            skills.OnSelect += new Action(skills_OnSelect);
            Layout.AddControl(skills);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Up, "UPGRADE".Translate());
            instructions.AddInstructions(
                InputManager.MenuInputCodes.Select, "UPGRADE".Translate());
            instructions.AddInstructions(
                InputManager.MenuInputCodes.Cancel, "BACK".Translate());
            instructions.AddInstructions(
                InputManager.MenuInputCodes.Back, "RESET_POINTS".Translate());
            Layout.AddControl(instructions);

            // Cancel applies the points as well, so backing out never discards changes made on
            // this screen.
            Layout.OnCancel += new Func<Layout, PlayerIndex, bool>(LayoutCancel);
        }
        void applySkillPoints()
        {
            var data = GameManager.PersistentData as TennisPersistentGameData;
            // All spent points are recovered first. Without this, the loop below would add the
            // control's values on top of the points already spent.
            data.CareerData.Player.RecoverAllSkillPoints();
            for (int i = 0; i < (int)SkillCategories.Count; i++)
            {
                // Each category gets one UseSkillPoint call per level shown in the control. For
                // example, a value of 3 in a category spends three points there.
                for (int a = 0;a < skills.GetSkillValue((SkillCategories)i ); a++)
                {
                    data.CareerData.Player.UseSkillPoint((SkillCategories)i);
                }
            }
            // The career data is saved right after spending, so the new distribution is stored
            // before the section changes.
            data.CareerData.Save(false);
        }
        void skills_OnSelect()
        {
            applySkillPoints();
            
            // Back only sets NextGameSectionId. The switch happens after this handler returns.
            Back();
        }
        private void Back()
        {
            // Leaving goes back to the career section.
            BaseGame.Instance.NextGameSectionId = ExtendedGameState.Career;
        }
        /// <summary>
        /// Layout Cancel delegate
        /// </summary>
        /// <param name="layout">Layout calling it</param>
        /// <param name="whoPressed">Who Pressed Cancel</param>
        /// <returns>True</returns>
        public bool LayoutCancel(Layout layout, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            applySkillPoints();
            Back();
            // Returning true reports the cancel as handled.
            return true;
        }

        /// <summary>
        /// Main Loop, also controls camera
        /// </summary>
        public override void MainLoop()
        {
            Player.SetPresence(GamerPresenceMode.CareerHome);

            base.MainLoop();
        }
    }
}
