using System;
using AvatarTennis.Items.Game;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;

namespace AvatarTennis.Template.Controls
{
    /// <summary>
    /// A racket selector
    /// </summary>
    class RacketSelector : InteractiveControl
    {
        public const string Type = "RacketSelectorControl";

        /// <summary>
        /// Number of columns
        /// </summary>
        public const int NUM_COLUMNS = 3;
        /// <summary>
        /// Number of rows
        /// </summary>
        public const int NUM_ROWS = 4;
        /// <summary>
        /// Items per page
        /// </summary>
        public const int ITEMS_PER_PAGE = NUM_COLUMNS * NUM_ROWS;

        /// <summary>
        /// Indicates the current index hovering
        /// </summary>
        int currentIndex;

        /// <summary>
        /// Indicates the base index for the current page
        /// </summary>
        int baseIndex;

        /// <summary>
        /// Indicates the selected index
        /// </summary>
        int selectedIndex;

        public event Action OnChange;
        public event Action<bool> OnSelect;
        public event Action OnCancel;

        /// <summary>
        /// Indicates the current index hovering
        /// </summary>
        public int CurrentIndex
        {
            get { return currentIndex; }
        }

        /// <summary>
        /// Indicates the base index for the current page
        /// </summary>
        public int BaseIndex
        {
            get { return baseIndex; }
        }

        /// <summary>
        /// Indicates the selected index
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
        }

        /// <summary>
        /// The type of this control.
        /// </summary>
        public override string ControlType
        {
            get { return Type; }
        }

        /// <summary>
        /// Initializes a new instance of the RacketSelector class.
        /// </summary>
        /// <param name="layout">
        /// The <see cref="Layout"/> that the control belongs to.
        /// </param>
        public RacketSelector(Layout layout)
            :base(layout)
        {
            Size = new Vector2(Engine.GUIWidth, Engine.GUIHeight * 0.55f);
            TennisPersistentGameData persistentData = GameManager.PersistentData as TennisPersistentGameData;
            // Both the hovered index and the chosen index start on the racket saved in the career
            // data.
            currentIndex = 
                selectedIndex = RacketDefinitionManager.Instance.GetDefinitionIndex(persistentData.CareerData.SelectedRacket);
            updateBaseIndex();
        }

        /// <summary>
        /// Updates <see cref="baseIndex"/>
        /// </summary>
        private void updateBaseIndex()
        {
            // Integer division rounds down to the first index of the page. Index 14 gives 12, and
            // index 11 gives 0.
            baseIndex = (currentIndex / ITEMS_PER_PAGE) * ITEMS_PER_PAGE;
        }

        #region InteractiveControl Members

        /// <summary>
        /// Updates the control. Called once per frame.
        /// </summary>
        public override void Update()
        {
            int racketCount = RacketDefinitionManager.Instance.DefinitionCount;
            int oldIndex = currentIndex;
            // The index is linear, so left and right step across row ends onto the neighbouring
            // row.
            if (InputManager.MenuLeftRepeat() && currentIndex > 0)
            {
                currentIndex--;
            }

            if (InputManager.MenuRightRepeat() && currentIndex < racketCount - 1)
            {
                currentIndex++;
            }

            // Up is only taken when not in the first row, so the index never goes negative.
            if (InputManager.MenuUpRepeat() && currentIndex >= NUM_COLUMNS)
            {
                currentIndex -= NUM_COLUMNS;
            }

            if (InputManager.MenuDownRepeat() && currentIndex < racketCount)
            {
                // Down is clamped to the last racket. With 11 rackets, index 9 goes to Min(10,
                // 12), which is 10.
                currentIndex = Math.Min(racketCount - 1, currentIndex + NUM_COLUMNS);
            }
            
            if (InputManager.MenuGoToLast() && currentIndex < racketCount)
            {
                // Jumps one page forward, clamped to the last racket.
                currentIndex = Math.Min(racketCount - 1, currentIndex + ITEMS_PER_PAGE);
            }

            if (InputManager.MenuGoToFirst() && currentIndex >= ITEMS_PER_PAGE)
            {
                // Jumps one page back only when not already on the first page.
                currentIndex -= ITEMS_PER_PAGE;
            }

            // The page is recomputed after all moves so the base index always matches where the
            // cursor ended up.
            updateBaseIndex();

            // fire on change event
            if (oldIndex != currentIndex)
            {
                // Raised only when some move actually changed the hovered index during this frame.
                if (OnChange != null)
                {
                    OnChange();
                }
            }

            if (InputManager.MenuBack() || InputManager.MenuCancel())
            {
                if (OnCancel != null)
                {
                    OnCancel();
                }
            }

            if (InputManager.MenuInteract())
            {
                RacketDefinition racketDef = RacketDefinitionManager.Instance.GetDefinition(currentIndex);
                TennisPersistentGameData persistentData = GameManager.PersistentData as TennisPersistentGameData;

                // A locked racket leaves selectedIndex unchanged and reports false, so listeners
                // can react to the refusal.
                if (persistentData.CareerData.RacketUnlockManager.IsUnlocked(racketDef))
                {
                    selectedIndex = currentIndex;
                    if (OnSelect != null)
                    {
                        OnSelect(true);
                    }
                }
                else
                {
                    if (OnSelect != null)
                    {
                        OnSelect(false);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the control has been clicked.
        /// </summary>
        /// <param name="pointDevice">PointDevice device.</param>
        /// <param name="status">Point status.</param>
        /// <param name="index">Touch point index. This value is ignored to cursor.</param>
        /// <param name="position">Point Position.</param>
        /// <returns>True if it is clicked.</returns>
        public override bool CheckClick(PointDevice pointDevice, PointStatus status, int index, Vector2 position)
        {
            // Pointer input never selects here, so only the menu buttons drive this control.
            return false;
        }

        /// <summary>
        /// Disposes the control.
        /// </summary>
        public override void Dispose()
        {
            // Handlers are dropped so subscribers are not kept alive by this control.
            OnCancel = null;
            OnChange = null;
            OnSelect = null;
            base.Dispose();
        }

        #endregion
    }
}
