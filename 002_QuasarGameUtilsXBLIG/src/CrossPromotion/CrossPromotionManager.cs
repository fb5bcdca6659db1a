/*
 * Loads the list of other games from an XML content asset and tracks, for each of the four player
 * slots, which of those games the player has unlocked. Init builds the singleton. The constructor
 * loads the games, leaving out the current game's own entry, and fills four empty progress slots.
 * Initialize then loads each player's progress and subscribes to sign-in and sign-out, but only
 * when at least one game was loaded. Codes are generated and checked by CrossPromotionCodes.
 * TryUnlockGame records an unlock in the player's progress and saves it at once, and the
 * IsUnlocked overloads answer for one player or for any of the four.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Quasar.ContentPipeline;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Player;
using Quasar.Global;
using Quasar.GUI;

namespace Quasar.GameUtils.XBLIG.CrossPromotion
{
    /// <summary>
    /// A manager to handle the visibility of the cross promotion game entries.
    /// It is a singleton.
    /// </summary>
    public class CrossPromotionManager
    {
        /// <summary>
        /// Set only by Init; Instance returns null until Init has been called.
        /// </summary>
        protected static CrossPromotionManager instance;

        /// <summary>
        /// Keyed by game id; the current game's own entry is never added.
        /// </summary>
        Dictionary<string, CrossPromotionGame> games;
        /// <summary>
        /// One slot per PlayerIndex from One to Four, holding null while no progress is loaded for
        /// that slot.
        /// </summary>
        List<PlayerCrossPromotion> progress;
        /// <summary>
        /// Taken from the root element's id attribute; stays null if loading fails before reaching
        /// it.
        /// </summary>
        string currentGameCode;

        public static CrossPromotionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Initializes the singleton.
        /// </summary>
        public static void Init()
        {
            instance = new CrossPromotionManager();
            instance.Initialize();
        }


        public Dictionary<string, CrossPromotionGame> Games
        {
            get { return games; }
        }

        public PlayerCrossPromotion GetPlayerProgress(PlayerIndex index)
        {
            // Indexes by the enum's integer value, so PlayerIndex.One maps to slot 0; the result
            // may be null.
            return progress[(int)index];
        }

        public string CurrentGameCode
        {
            get { return currentGameCode; }
        }

        /// <summary>
        /// Creates a new manager,
        /// </summary>
        protected CrossPromotionManager()
        {
            games = new Dictionary<string, CrossPromotionGame>(5);
            // LoadData calls the virtual CreateGame from inside this constructor, so an override
            // runs before any subclass constructor body has run.
            LoadData();

            progress = new List<PlayerCrossPromotion>(4);

            // The four nulls make progress[(int)index] valid before any player has been loaded.
            for (int i = 0; i < 4; i++)
                progress.Add(null);
        }

        protected void Initialize()
        {
            // When no games were loaded, progress stays all null, so every IsUnlocked returns
            // false and TryUnlockGame always fails.
            if (games.Count > 0)
            {
                for (int i = 0; i < 4; i++)
                    SwitchPlayer((PlayerIndex)i);

                PlatformInterface.Instance.SignedIn += OnSignIn;
                PlatformInterface.Instance.SignedOut += OnSignOut;
            }
        }

        private void LoadData()
        {
            try
            {
                // Any exception while loading is swallowed, such as a missing asset or bad XML;
                // games keep whatever entries were added before the failure.
                XmlSource s = Quasar.Global.Engine.ContentManager.Load<XmlSource>("CrossPromotion");
                XDocument doc = XDocument.Parse(s.XmlCode);

                currentGameCode = doc.Root.GetAttribute("id");

                foreach (XElement el in doc.Root.Elements())
                {
                    if (el.GetAttribute("id") != currentGameCode)
                    {
                        CrossPromotionGame game = CreateGame();
                        game.FromXml(el);
                        // A duplicate id makes Dictionary.Add throw, and the catch below then
                        // silently drops that entry and all later ones.
                        games.Add(game.Id, game);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Creates a CrossPromotionGame.
        /// You must inherit from CrossPromotionGame to add your own Trial game properties, if needed, and then
        /// override this method in order to create it.
        /// This method, however, must be called after Engine.Init().
        /// </summary>
        /// <returns>A new instance of CrossPromotionGame.</returns>
        protected virtual CrossPromotionGame CreateGame()
        {
            return new CrossPromotionGame();
        }

        public bool GetUnlockCode(PlayerIndex playerIndex, out string code)
        {
            // The code is built from the player index and the current game's id.
            return CrossPromotionCodes.GenerateCode(playerIndex, currentGameCode, out code);
        }

        public bool IsUnlocked(PlayerIndex playerIndex, string gameId)
        {
            PlayerCrossPromotion player = GetPlayerProgress(playerIndex);

            if(player == null)
                return false;

            GameUnlockData unlockData = player.GetGame(gameId);

            if (unlockData == null)
                return false;

            return unlockData.Unlocked;
        }

        /// <summary>
        /// Returns true as soon as any of the four slots has the game unlocked; empty slots are
        /// skipped.
        /// </summary>
        public bool IsUnlocked(string gameId)
        {
            for (int index = 0; index < 4; index++)
            {
                PlayerCrossPromotion player = GetPlayerProgress((PlayerIndex)index);

                if (player != null)
                {
                    GameUnlockData unlockData = player.GetGame(gameId);

                    if (unlockData != null)
                        if(unlockData.Unlocked)
                            return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any one of the listed games is unlocked for this player, not all of them.
        /// </summary>
        public bool IsUnlocked(PlayerIndex playerIndex, List<string> gameIds)
        {
            if (gameIds == null)
                return false;

            PlayerCrossPromotion player = GetPlayerProgress(playerIndex);

            if (player == null)
                return false;

            foreach (string id in gameIds)
            {
                GameUnlockData unlockData = player.GetGame(id);

                if (unlockData != null)
                    if (unlockData.Unlocked)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// True when any slot has any one of the listed games unlocked.
        /// </summary>
        public bool IsUnlocked(List<string> gameIds)
        {
            if (gameIds == null)
                return false;

            for (int index = 0; index < 4; index++)
            {
                PlayerCrossPromotion player = GetPlayerProgress((PlayerIndex)index);

                if (player != null)
                {
                    foreach (string id in gameIds)
                    {
                        GameUnlockData unlockData = player.GetGame(id);

                        if (unlockData != null)
                            if (unlockData.Unlocked)
                                return true;
                    }
                }
            }

            return false;
        }

        public string GetGameName(string gameId)
        {
            CrossPromotionGame game;

            if (games.TryGetValue(gameId, out game))
                return game.Name;

            // Unknown ids fall back to the id itself, so callers always get something to display.
            return gameId;
        }

        public bool TryUnlockGame(PlayerIndex playerIndex, string code, out CrossPromotionGame unlockedGame)
        {
            unlockedGame = null;

            string gameId;

            // CheckCode yields the game id for this player's code. A valid code for a game missing
            // from games, or for a slot with no progress, unlocks nothing and returns false.
            if (CrossPromotionCodes.CheckCode(playerIndex, code, out gameId))
            {
                if (!games.ContainsKey(gameId))
                    return false;

                PlayerCrossPromotion player = progress[(int)playerIndex];

                if (player == null)
                    return false;

                player.UnlockGame(gameId);

                // Always finds the game, because the key was checked above.
                games.TryGetValue(gameId, out unlockedGame);

                // Saves immediately, so the unlock is not lost if the player signs out before the
                // next save.
                player.Save(false);

                return true;
            }

            return false;
        }


        /// <summary>
        /// Event handler for PlatformInterface.SignedIn.
        /// </summary>
        private void OnSignIn(PlayerIndex playerIndex, ISignedInGamer g)
        {
            SwitchPlayer(playerIndex);
        }

        /// <summary>
        /// Event handler for PlatformInterface.SignedOut.
        /// </summary>
        private void OnSignOut(PlayerIndex playerIndex, ISignedInGamer g)
        {
            SwitchPlayer(playerIndex);
        }


        /// <summary>
        /// When a player signs in or out the current PlayerCrossPromotion object must be stored to
        /// save the data and another one *must* be loaded.
        /// playerIndex is never PlayerIndex.None.
        /// </summary>
        private void SwitchPlayer(PlayerIndex playerIndex)
        {
            // Saves the old progress first. If the same gamertag is still in this slot, the loaded
            // object is kept; otherwise it is replaced with progress loaded for whoever now holds
            // the slot.
            if (progress[(int)playerIndex] != null)
            {
                progress[(int)playerIndex].Save(false);

                if(progress[(int)playerIndex].Gamertag == Player.Player.GetPlayerName(playerIndex))
                    return;
            }

            progress[(int)playerIndex] = PlayerCrossPromotion.Load(playerIndex);
        }
    }
}
