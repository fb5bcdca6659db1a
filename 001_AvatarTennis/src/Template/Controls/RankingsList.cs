/*
 * Scrollable view of the career rankings that shows up to twelve entries starting at a base index.
 * Each Update reads menu input and uses it to move that index by one row or one page, jump to
 * either end, or jump to the first human player. It then raises OnMove if the index changed and
 * OnCancel on cancel. GetEntries returns the current page by refilling one reused list, and
 * CreateElement supplies the item element built around this control.
 */
using System;
using Quasar;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Utils;
using AvatarTennis.Logic.Mode.Tennis;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.Input;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarTennis.Template.Controls
{
    class RankingsList : InteractiveControl, IAutoTemplate
    {
        public const string Type = "RankingsList";
        public override string ControlType { get { return Type; } }

        #region Events

        public event Action<RankingsList, Microsoft.Xna.Framework.PlayerIndex> OnCancel;
        public event Action<RankingsList> OnMove;

        #endregion

        #region Fields

        CareerData careerData;

        /// <summary>
        /// Index as it stood after the previous Update, so OnMove fires only when the index
        /// changes.
        /// </summary>
        int lastBaseIndex;
        int baseIndex;

        /// <summary>
        /// Reused by GetEntries, so its contents are replaced on each call.
        /// </summary>
        List<IRankedPlayer> scoreList = new List<IRankedPlayer>(ScoresPerPage);

        public const int ScoresPerPage = 12;

        #endregion

        #region Properties

        public CareerData CareerData
        {
            get
            {
                return careerData;
            }
        }

        int ScoreCount
        {
            get
            {
                return this.careerData.RankingData.Rankings.Count;
            }
        }

        public int BaseIndex
        {
            get
            {
                return baseIndex;
            }
        }

        #endregion

        #region Contructor

        public RankingsList(CareerData careerData, Layout layout)
            : base(layout)
        {
            this.careerData = careerData;
            Size = new Vector2(Engine.GUIWidth, Engine.GUIHeight * 0.6f);
        }

        #endregion

        #region Methods

        public override bool CheckClick(PointDevice pointDevice, PointStatus status, int index, Vector2 position)
        {
            // Pointer clicks are ignored, and only menu input drives the list.
            return false;
        }

        public override void Update()
        {
            PlayerIndex pi;

            if (InputManager.MenuDownRepeat())
                baseIndex = GameMath.Clamp(0, ScoreCount - ScoresPerPage, baseIndex + 1);

            if (InputManager.MenuUpRepeat())
                baseIndex = GameMath.Clamp(0, ScoreCount - ScoresPerPage, baseIndex - 1);

            if (InputManager.MenuPrevPageRepeat())
                baseIndex = GameMath.Clamp(0, ScoreCount - ScoresPerPage, baseIndex - ScoresPerPage);

            if (InputManager.MenuNextPageRepeat())
                baseIndex = GameMath.Clamp(0, ScoreCount - ScoresPerPage, baseIndex + ScoresPerPage);

            // Math.Max holds this at 0 when there are fewer entries than a page.
            if (InputManager.MenuGoToLast())
                baseIndex = Math.Max(0, ScoreCount - ScoresPerPage);

            if (InputManager.MenuGoToFirst())
                baseIndex = 0;

            if (InputManager.MenuInteract(out pi))
                goToMyResult();

            // This check runs after all movement checks, so one OnMove covers every move made this
            // frame.
            if (baseIndex != lastBaseIndex)
            {
                lastBaseIndex = baseIndex;

                if (OnMove != null)
                    OnMove(this);
            }

            if (InputManager.MenuCancel(out pi))
                if (OnCancel != null)
                    OnCancel(this, pi);
        }

        public List<IRankedPlayer> GetEntries()
        {
            scoreList.Clear();

            // The loop also stops at ScoreCount, so the last page may be short.
            for (int i = baseIndex; i < ScoreCount && i < baseIndex + ScoresPerPage; i++)
            {
                scoreList.Add(this.careerData.RankingData.Rankings[i]);
            }

            return scoreList;
        }

        public void goToMyResult()
        {
            // If no non-AI entry exists, the view stays at the top.
            this.baseIndex = 0;

            for (int i = 0; i < ScoreCount; i++)
            {
                IRankedPlayer score = this.careerData.RankingData.Rankings[i];
                if (score.IsAI == false)
                {
                    // This puts the human about five rows below the top. For example, a human at
                    // index 20 of 40 gives min(28, 15) = 15, which shows rows 15 to 26.
                    baseIndex = Math.Max(0, Math.Min(this.careerData.RankingData.Rankings.Count - ScoresPerPage, i - 5));
                    break;
                }
            }
        }

        public Element CreateElement()
        {
            return new RankingsListItem(this);
        }

        #endregion
    }
}
