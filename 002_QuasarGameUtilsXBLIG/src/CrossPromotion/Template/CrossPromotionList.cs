using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.GUI;
using Quasar.Input;
using Quasar.Language;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Game;
using Quasar.GUI.Controls;

namespace Quasar.GameUtils.XBLIG.CrossPromotion.Template
{
    /// <summary>
    /// Class that represents the list containing the available trials that can be unlocked, including buttons for code validation.
    /// <newin3.3>This is a new in 3.3.</newin3.3>
    /// </summary>
    public class CrossPromotionList : InteractiveControl, IAutoTemplate
    {
        List<GameUnlockData> items = new List<GameUnlockData>();
        int itemsPerPage = 4;
        int currPage;

        public const string Type = "CrossPromotionList";
        public override string ControlType { get { return Type; } }

        /// <summary>
        /// Raised when the current page changes.
        /// </summary>
        public event Action OnChange;
        /// <summary>
        /// Raised when the user tries to cancel; returns whether the cancellation is accepted.
        /// </summary>
        public event Func<bool> OnCancel;
        /// <summary>
        /// Raised when the cancellation has been accepted.
        /// </summary>
        public event Action OnCancelled;

        public int CurrentPage { get { return currPage; } }
        public int ItemsPerPage { get { return itemsPerPage; } }
        public List<GameUnlockData> Items { get { return items; } }

        PlayerIndex playerIndex;
        public PlayerIndex PlayerIndex { get { return playerIndex; } }

        /// <summary>
        /// An empty list still counts as one page; 9 items at 4 per page give (8/4)+1 = 3 pages.
        /// </summary>
        public int NumPages { get { return (items.Count - 1) / itemsPerPage + 1; } }

        /// <summary>
        /// Gets the unlock code of the current game for the owning player.
        /// </summary>
        public bool GetCurrentCode(out string code)
        {
            return CrossPromotionManager.Instance.GetUnlockCode(playerIndex, out code);
        }

        public override bool CheckClick(PointDevice pointDevice, PointStatus status, int index, Vector2 position)
        {
            return false;
        }

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="itemsPerPage">Items per page. <see cref="ItemsPerPage"/></param>
        /// <param name="layout">Layout containing the list.</param>
        /// <param name="playerIndex">The player that owns this control.</param>
        public CrossPromotionList(int itemsPerPage, Layout layout, PlayerIndex playerIndex)
            : base(layout)
        {
            Position = new Vector2(0.0f, -Engine.GUIHeight * 0.025f);
            Size = new Vector2(Engine.GUIWidth * 0.8f, Engine.GUIHeight * 0.7f);

            this.playerIndex = playerIndex;
            this.itemsPerPage = itemsPerPage;

            // Takes a copy of the player's games when the list is built, so unlocks made later
            // show through only by reading unlockData.Unlocked.
            PlayerCrossPromotion player = CrossPromotionManager.Instance.GetPlayerProgress(playerIndex);

            if (player != null)
            {
                items = new List<GameUnlockData>(player.Games.Values);
            }
            else
                items = new List<GameUnlockData>();
        }

        /// <summary>
        /// Name says everything ...
        /// </summary>
        /// <returns>A List containing the ItemsPerPage-sized obtainment data for the current page.</returns>
        public List<GameUnlockData> GetCurrentItems()
        {
            // The last page may be short: with 9 items at 4 per page, page 2 starts at 8 and
            // returns 1 item.
            return items.GetRange(itemsPerPage * currPage, Math.Min(itemsPerPage, items.Count - itemsPerPage * currPage));
        }

        /// <summary>
        /// Updates the control.
        /// </summary>
        public override void Update()
        {
            // Paging and code entry are ignored with no items; cancel below still works.
            if (items.Count > 0)
            {
                int prevPage = currPage;

                if (InputManager.MenuRightRepeat() || InputManager.MenuDownRepeat())
                {
                    if (currPage < NumPages - 1)
                        ++currPage;
                }

                if (InputManager.MenuLeftRepeat() || InputManager.MenuUpRepeat())
                {
                    if (currPage > 0)
                        --currPage;
                }

                if (InputManager.MenuInteract())
                {
                    // Trial players are told to buy first; confirming the dialog opens the
                    // marketplace.
                    if (PlatformInterface.Instance.IsTrial)
                    {
                        Layout.ShowDialog(LanguageExtender.Translate("ERROR"), LanguageExtender.Translate("CROSS_PROMOTION_NOT_AVAILABLE_IN_TRIAL"), DialogOptions.OK, OnTrialDialog);
                    }
                    else
                        PlatformInterface.Instance.ShowTextInput(playerIndex, LanguageExtender.Translate("CROSS_PROMOTION_ENTER_CODE_TITLE"),
                            LanguageExtender.Translate("CROSS_PROMOTION_ENTER_CODE"), "", OnCodeInput, Layout);
                }

                if (prevPage != currPage && OnChange != null) OnChange();
            }

            if (InputManager.MenuCancel())
            {
                // OnCancel decides whether the cancel goes ahead; OnCancelled is raised only when
                // it returns true.
                if(OnCancel != null && OnCancel() && OnCancelled != null)
                    OnCancelled();
            }
        }

        void OnTrialDialog(DialogResult result, PlayerIndex whoPressed)
        {
            if (result == DialogResult.OK)
            {
                PlatformInterface.Instance.TryBuy(whoPressed, Layout);
            }
        }

        void OnCodeInput(bool valid, PlayerIndex playerIndex, string text)
        {
            if (valid)
            {
                CrossPromotionGame unlockedGame;

                // Unlocks for the player who owns the list, not for the pad index the keyboard
                // callback reports.
                if (CrossPromotionManager.Instance.TryUnlockGame(this.playerIndex, text, out unlockedGame))
                {
                    Layout.ShowMessage(LanguageExtender.Translate("CROSS_PROMOTION_THANKYOU"),
                        string.Format(LanguageExtender.Translate("CROSS_PROMOTION_GAME_UNLOCKED_{0}"), unlockedGame.Name));

                    if (OnChange != null)
                        OnChange();
                }
                else
                {
                    Layout.ShowMessage(LanguageExtender.Translate("ERROR"),
                        LanguageExtender.Translate("CROSS_PROMOTION_INVALID_CODE"));
                }
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public override void Dispose()
        {
            // Clears the event handlers so subscribers stop receiving events and are no longer
            // kept alive by this control.
            OnCancel = null;
            OnCancelled = null;
            OnChange = null;

            base.Dispose();
        }

        #region IAutoTemplate Members

        public Element CreateElement()
        {
            return new CrossPromotionListNode(this);
        }

        #endregion
    }
}
