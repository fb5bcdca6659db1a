// Stand-in for the engine's storage manager: files under the user's local application data, in a
// folder for the game (game-wide files) holding a folder per signed-in player (gamertag).
// Exec runs an operation at once. Post runs it at once while saving is enabled; posts made while it
// is not wait in order and run when SaveEnabled turns true again, so no posted save is dropped.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace Quasar.GameUtils.Storage
{
    public class StorageManager
    {
        private static readonly StorageManager instance = new StorageManager();

        private readonly Queue<Action> posted = new Queue<Action>();
        private bool saveEnabled = true;

        /// <summary>
        /// The game's folder; tests point it elsewhere. The local application data folder is made if
        /// missing (else its path is empty and the saves land in the working folder).
        /// </summary>
        internal static string Folder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AvatarTennis");

        public static StorageManager Instance
        {
            get { return instance; }
        }

        public bool SaveEnabled
        {
            get { return saveEnabled; }
            set
            {
                saveEnabled = value;
                RunPosted();
            }
        }

        public void Exec(PlayerIndex player, Action<StorageContainer, object> operation, object parameters, StorageManager.IOType type)
        {
            Run(PlayerFolder(player), operation, parameters);
        }

        public void Exec(Action<GlobalStorageFile, object> operation, object parameters, StorageManager.IOType type)
        {
            operation(new GlobalStorageFile(Folder), parameters);
        }

        /// <summary>The container is the folder of the gamer on the pad when posting.</summary>
        public void Post(PlayerIndex player, Action<StorageContainer, object> operation, object parameters, StorageManager.IOType type)
        {
            string folder = PlayerFolder(player);
            posted.Enqueue(delegate { Run(folder, operation, parameters); });
            RunPosted();
        }

        public void Post(Action<GlobalStorageFile, object> operation, object parameters, StorageManager.IOType type)
        {
            string folder = Folder;
            posted.Enqueue(delegate { operation(new GlobalStorageFile(folder), parameters); });
            RunPosted();
        }

        /// <summary>A pad with nobody signed in has no storage: its operations get a null container.</summary>
        private static string PlayerFolder(PlayerIndex player)
        {
            if (!Player.Player.IsSignedIn(player))
                return null;

            return Path.Combine(Folder, Player.Player.GetPlayerName(player));
        }

        private static void Run(string folder, Action<StorageContainer, object> operation, object parameters)
        {
            using (StorageContainer container = folder == null ? null : new StorageContainer(folder))
            {
                operation(container, parameters);
            }
        }

        private void RunPosted()
        {
            while (saveEnabled && posted.Count > 0)
                posted.Dequeue()();
        }

        /// <summary>What an operation does (Read, Write) or how urgent it is; they run alike here.</summary>
        public enum IOType
        {
            Read,
            Write,
            HIGH_PRIORITY,
            LOW_PRIORITY,
        }
    }
}
