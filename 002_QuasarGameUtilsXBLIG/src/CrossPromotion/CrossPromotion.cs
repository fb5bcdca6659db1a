/*
 * Tracks which cross-promoted games one player has unlocked, and keeps that record as an XML file
 * per gamertag under the CrossPromo directory through the storage manager. Load creates one locked
 * entry for every game registered with CrossPromotionManager. For signed-in players it then queues
 * a read that sets each entry's unlock flag from the file. Saving writes only the unlocked
 * entries, each as an element named by the game id with an "unlocked" attribute. Guest players
 * never read from or write to storage.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.Player;

using Xn = Quasar.Global.XDocHelper;

#endregion

namespace Quasar.GameUtils.XBLIG.CrossPromotion
{
    public class PlayerCrossPromotion
    {
        const string CROSSPROMOTION_PROGRESS_DIR = "CrossPromo/";

        private const string CROSSPROMOTION = "CrossPromo";

        private Dictionary<string, GameUnlockData> games;

        private string gamertag;

        public string Gamertag { get { return gamertag; } }

        private bool isDummy;

        public bool IsDummy { get { return isDummy; } }

        private Microsoft.Xna.Framework.PlayerIndex playerIndex;

        public Microsoft.Xna.Framework.PlayerIndex PlayerIndex { get { return playerIndex; } }

        public Dictionary<string, GameUnlockData> Games { get { return games; } }

        public PlayerCrossPromotion(Microsoft.Xna.Framework.PlayerIndex playerIndex, bool isDummy)
        {
            this.isDummy = isDummy;
            // Guests all share GuestName, but Save returns early for them, so that name never
            // becomes a file path.
            this.gamertag = isDummy ? Quasar.GameUtils.Player.Player.GuestName : Quasar.GameUtils.Player.Player.GetPlayerName(playerIndex);
            this.playerIndex = playerIndex;
            // The capacity matches the registry count because Load adds exactly one entry per
            // registered game.
            this.games = new Dictionary<string, GameUnlockData>(CrossPromotionManager.Instance.Games.Count);
        }

        private void AddGame(string id, GameUnlockData award)
        {
            games.Add(id, award);
        }

        public void UnlockGame(string id)
        {
            GameUnlockData game = GetGame(id);
            // Ids that are not in the dictionary are ignored without any error.
            if (game != null)
                game.Unlock();
        }

        public GameUnlockData GetGame(string id)
        {
            GameUnlockData game = null;
            if (games.TryGetValue(id, out game))
                return game;
            else
                return null;
        }

        #region Save

        public void Save(bool highPriority)
        {
            if (isDummy) return;
            // High-priority saves go through Exec, others are queued with Post; both hand saveData
            // the storage container.
            if (highPriority)
                StorageManager.Instance.Exec(saveData, null, StorageManager.IOType.HIGH_PRIORITY);
            else
                StorageManager.Instance.Post(saveData, null, StorageManager.IOType.LOW_PRIORITY);
        }
    
        void saveData(GlobalStorageFile container, object parameters)
        {
            // With no container, nothing is written.
            if (container == null) return;

            try
            {
                if (!container.DirectoryExists(CROSSPROMOTION_PROGRESS_DIR))
                    container.CreateDirectory(CROSSPROMOTION_PROGRESS_DIR);

                // Each gamertag gets its own file, so several players on one storage device do not
                // overwrite each other.
                string filename = CROSSPROMOTION_PROGRESS_DIR + gamertag + ".xml";
                // FileMode.Create truncates any existing file, so each save fully replaces the
                // previous record; any exception is caught below and the save is dropped without
                // notice.
                using (Stream file = container.OpenFile(filename, FileMode.Create))
                {
                    XDocument xd = new XDocument();
                    SaveGames(xd);
                    xd.Save(file);
                }
            }
            catch { }
        }

        void SaveGames(XDocument xd)
        {
            XElement games = new XElement(CROSSPROMOTION);
            xd.Add(games);


            XElement xe;
            foreach (KeyValuePair<string, GameUnlockData> kvp in this.games)
            {
                // Locked games are left out; on load an absent element leaves the default locked
                // state, so leaving one out means the same as locked.
                if (kvp.Value.Unlocked == false) continue;

                // The element name is the game id, so the id must be a valid XML name; otherwise
                // XElement throws and saveData's catch discards the whole save.
                xe = new XElement(kvp.Value.Game.Id);
                kvp.Value.ToXml(xe);
                games.Add(xe);
            }
        }
        #endregion Save

        #region Load

        public static PlayerCrossPromotion Load(Microsoft.Xna.Framework.PlayerIndex playerIndex)
        {
            bool isDummy = !Quasar.GameUtils.Player.Player.IsSignedIn(playerIndex);
            PlayerCrossPromotion pcp = new PlayerCrossPromotion(playerIndex, isDummy);

            //Init the award list with default award status
            GameUnlockData award;
            // Entries are seeded before the file is read so that games missing from the file, or
            // added to the registry later, still exist as locked.
            foreach (KeyValuePair<string, CrossPromotionGame> kvp in CrossPromotionManager.Instance.Games)
            {
                award = new GameUnlockData(kvp.Value);
                pcp.AddGame(kvp.Value.Id, award);
            }



            // Guest players keep the all-locked defaults.
            if (!isDummy)
            {
                //Load from file
                StorageManager.Instance.Post(loadData, pcp, StorageManager.IOType.HIGH_PRIORITY);
            }

            return pcp;
        }

        static void loadData(GlobalStorageFile container, object parameters)
        {
            // The parameters object is the PlayerCrossPromotion instance that Load passed to Post.
            PlayerCrossPromotion pcp = parameters as PlayerCrossPromotion;
            if (pcp == null) return;
            if (container == null) return;

            string filename = CROSSPROMOTION_PROGRESS_DIR + pcp.gamertag + ".xml";
            // A missing file leaves every game at its default locked state.
            if (container.FileExists(filename))
            {
                try
                {
                    XDocument xd = null;
                    using (Stream file = container.OpenFile(filename, FileMode.Open))
                    {
                        xd = XDocument.Load(file);
                    }

                    // For each award update its status
                    foreach (XElement xgame in xd.Root.Elements())
                    {
                        LoadGame(xgame, pcp);
                    }
                }
                catch (Exception) { }
            }
        }

        private static void LoadGame(XElement xe, PlayerCrossPromotion pg)
        {
            // Lookup uses the element's local name, which matches the ids SaveGames writes;
            // elements for unregistered games are skipped.
            GameUnlockData game = pg.GetGame(xe.Name.LocalName);
            if (game == null) return;

            game.FromXml(xe);
        }

        #endregion Load

    }


    public class GameUnlockData
    {
        CrossPromotionGame game;

        bool unlocked;

        public CrossPromotionGame Game { get { return game; } }

        public bool Unlocked { get { return unlocked; } }

        public void Unlock()
        {
            unlocked = true;
        }

        public void Relock()
        {
            unlocked = false;
        }

        public GameUnlockData(CrossPromotionGame game)
        {
            this.game = game;
        }

        public void FromXml(XElement xe)
        {
            // A missing attribute yields false, so an element without it relocks that game.
            unlocked = Xn.ParseBoolAttribute(xe, "unlocked", false);
        }

        public void ToXml(XElement xe)
        {
            Xn.SetBoolAttribute(xe, "unlocked", unlocked);
        }
    }

}
