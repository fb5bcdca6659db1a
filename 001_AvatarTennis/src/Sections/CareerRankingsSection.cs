/*
 * Shows the career rankings list built from the persistent career data, opened at the player's own
 * entry, with button hints for scrolling, jumping to the player's ranking and going back. Cancel
 * from either the list or the layout calls Back, which queues a new CareerSection. MainLoop sets
 * the rankings presence each frame before running the base loop.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Global;
using Quasar.Input;
using AvatarTennis.Logic.Mode.Tennis;
using Quasar.Language;
using AvatarTennis.Sections;
using AvatarTennis.Template;
using AvatarTennis.Template.Controls;

namespace AvatarTennis.Sections
{
	/// <summary>
	/// Career rankings section.
	/// </summary>
	class CareerRankingsSection : Quasar.GameUtils.Sections.GUISection
	{
		/// <summary>
		/// Both cancel paths lead back to the career screen.
		/// </summary>
		public CareerRankingsSection()
			: base(ExtendedGameState.CareerRankings, new Layout("", LanguageManager.Texts["RANKINGS_TITLE"], ExtendedGameTemplate.Template))
		{
			// The cast throws if the persistent data is not TennisPersistentGameData.
			TennisPersistentGameData data = (TennisPersistentGameData)GameManager.PersistentData;

			RankingsList rl = new RankingsList(data.CareerData, Layout);
			// 60% of the GUI width and 50% of its height.
			rl.Size = Engine.GUISize * new Vector2(0.6f, 0.5f);
			rl.OnCancel += new Action<RankingsList, PlayerIndex>(rl_OnCancel);
			// Moves the list to the player's own result before it is added, so it opens there.
			rl.goToMyResult();
			Layout.AddControl(rl);

			ButtonInstructions instructions = new ButtonInstructions(this.Layout);
			instructions.AddInstructions(Quasar.Input.InputManager.MenuInputCodes.Stick, Quasar.Language.LanguageExtender.Translate("SCROLL"));
			instructions.AddInstructions(Quasar.Input.InputManager.MenuInputCodes.PrimaryFire, Quasar.Language.LanguageExtender.Translate("MY_RANKING"));
			instructions.AddInstructions(Quasar.Input.InputManager.MenuInputCodes.SecondaryFire, Quasar.Language.LanguageExtender.Translate("BACK"));
			Layout.AddControl(instructions);

			Layout.OnCancel += new Func<Layout, PlayerIndex, bool>(LayoutCancel);
		}

		void rl_OnCancel(RankingsList arg1, PlayerIndex arg2)
		{
			Back();
		}

		public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
		{
			Back();
			return true;
		}

		private void Back()
		{
			// The switch happens through BaseGame's NextGameSection, not at once inside this call.
			BaseGame.Instance.NextGameSection = new CareerSection();
		}

		public override void MainLoop()
		{
			Quasar.GameUtils.Player.Player.SetPresence(Quasar.GameUtils.Game.GamerPresenceMode.Rankings);

			base.MainLoop();
		}

	}
}
