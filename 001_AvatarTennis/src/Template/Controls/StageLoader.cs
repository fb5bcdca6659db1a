using System;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Template.Controls;
using AvatarTennis.Sections;
using Quasar.GUI;

namespace AvatarTennis.Template.Controls
{
    /// <summary>
    /// Makes all necessary preparations for loading a StageSection
    /// </summary>
    class StageLoader : Loader
    {
        /// <summary>
        /// This is the control type name this loader registers under.
        /// </summary>
        public const string Type = "StageLoader";
        public override string ControlType { get { return Type; } }

        AvatarTennis.Sections.StageSection section;
        AvatarTennis.Logic.Stage.Stage stage;

        /// <summary>
        /// Builds the StageLoader
        /// </summary>
        /// <param name="layout">Layout this control belongs to</param>
        public StageLoader(Layout layout)
            : base(layout)
        {
        }
        public override void startLoading()
        {
            // The next round is prepared before the base loader starts, so Load sees the state for
            // the new round.
            GameManager.PrepareNextRound();
            base.startLoading();
        }

        /// <summary>
        /// The section loaded
        /// </summary>
        public AvatarTennis.Sections.StageSection LoadedSection { get { return section; } }

        /// <summary>
        /// The stage loaded
        /// </summary>
        public AvatarTennis.Logic.Stage.Stage LoadedStage { get { return stage; } }

        /// <summary>
        /// Load the section contents
        /// </summary>
        protected override void Load()
        {
            // Load waits for preloading to finish before the stage is built.
            BaseGame.Instance.WaitForPreloadFinish(false);

            // LoadedStage is null if the loaded stage is not this game's Stage type.
            stage = GameManager.CurrentGame.LoadStage() as AvatarTennis.Logic.Stage.Stage;

            section = new AvatarTennis.Sections.StageSection(stage);
            section.InitScenes();
        }
        protected override void PostLoad()
        { 
        }
    }
}
