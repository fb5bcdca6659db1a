using System;
using AvatarTennis.Logic.Definition;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Player;
using Microsoft.Xna.Framework;

namespace AvatarTennis.Logic.Stage
{
    /// <summary>
    /// Represents a player selected in the GET READY screen
    /// </summary>
    abstract class PlayerSelection
    {
        /// <summary>
        /// Retrieve the name of the Player
        /// </summary>
        public abstract string PlayerName { get; }

        /// <summary>
        /// Set once in the constructor, like Id, Type and the doubles place; only Instance can
        /// change after that.
        /// </summary>
        private Team team;
        /// <summary>
        /// Retrieve the team of this player
        /// </summary>
        public Team Team { get { return team; } }

        private DoublesPlayer doublesPlayer;
        /// <summary>
        /// Retrieve whether player is player1 or player2
        /// </summary>
        public DoublesPlayer DoublesPlayer { get { return doublesPlayer; } }

        private PlayerType type;
        /// <summary>
        /// Retrieve the playerselection type
        /// </summary>
        public PlayerType Type { get { return type; } }

        private PlayerInstance instance;
        /// <summary>
        /// Retrieve the instance for this player
        /// </summary>
        public PlayerInstance Instance { get { return instance; } }

        /// <summary>
        /// Sets the instance for this player.
        /// </summary>
        /// <param name="instance"></param>
        public virtual void SetInstance(PlayerInstance instance)
        {
            this.instance = instance;
        }

        /// <summary>
        /// Short id, set when the selection is created.
        /// </summary>
        private short id;
        /// <summary>
        /// Retrieve the id of this player
        /// </summary>
        public short Id { get { return id; } }

        protected PlayerSelection(PlayerType type, short id, Team team, DoublesPlayer doublesPlayer)
        {
            this.type = type;
            this.id = id;
            this.team = team;
            this.doublesPlayer = doublesPlayer;
        }

        /// <summary>
        /// Represents the type of PlayerSelection instance
        /// </summary>
        public enum PlayerType
        {
            /// <summary>
            /// Represents a dummy player
            /// </summary>
            Dummy,
            /// <summary>
            /// Represents a human player
            /// </summary>
            Player,
            /// <summary>
            /// Represents an AI player
            /// </summary>
            AI
        }

    }

    /// <summary>
    /// Represents a Dummy
    /// </summary>
    class DummyPlayerSelection : PlayerSelection
    {
        /// <summary>
        /// Creates a new instance of DummyPlayerSelection
        /// </summary>
        public DummyPlayerSelection(short id, Team team, DoublesPlayer doublesPlayer)
            : base(PlayerSelection.PlayerType.Dummy, id, team, doublesPlayer)
        {

        }

        /// <summary>
        /// Retrieve the player's name
        /// </summary>
        public override string PlayerName
        {
            // Fixed name; a dummy has no profile or character.
            get { return "DUMMY"; }
        }
    }

    /// <summary>
    /// Represents a Player
    /// </summary>
    class LocalPlayerSelection : PlayerSelection
    {
        PlayerIndex playerIndex;
        /// <summary>
        /// Retrieve the player index for this player
        /// </summary>
        public PlayerIndex PlayerIndex { get { return playerIndex; } }

        /// <summary>
        /// Creates a new instance of LocalPlayerSelection
        /// </summary>
        public LocalPlayerSelection(PlayerIndex playerIndex, short id, Team team, DoublesPlayer doublesPlayer)
            : base(PlayerSelection.PlayerType.Player, id, team, doublesPlayer)
        {
            this.playerIndex = playerIndex;
        }

        /// <summary>
        /// Retrieve the player's name
        /// </summary>
        public override string PlayerName
        {
            // Looked up on every read, so it follows the profile signed in on that controller.
            get { return Quasar.GameUtils.Player.Player.GetPlayerName(playerIndex); }
        }
    }

    /// <summary>
    /// Represents an AI Player
    /// </summary>
    class AIPlayerSelection : PlayerSelection
    {
        AIDifficulty difficulty;
        /// <summary>
        /// Retrieve the AI's level of difficulty
        /// </summary>
        public AIDifficulty Difficulty { get { return difficulty; } }

        string name;
        AIPlayerDefinition playerDefinition;
        /// <summary>
        /// Retrieve the definition for this AI player
        /// </summary>
        public AIPlayerDefinition AIPlayerDefinition { get { return playerDefinition; } }

        /// <summary>
        /// Creates a new instance of AIPlayerSelection
        /// </summary>
        public AIPlayerSelection(AIPlayerDefinition player, AIDifficulty aiDifficulty, short id, Team team, DoublesPlayer doublesPlayer)
            : base(PlayerSelection.PlayerType.AI, id, team, doublesPlayer)
        {
            this.difficulty = aiDifficulty;
            this.playerDefinition = player;
            // "CPU" until SetInstance gives the character's name.
            this.name = "CPU";
        }

        /// <summary>
        /// set instance
        /// </summary>
        /// <param name="instance"></param>
        public override void SetInstance(PlayerInstance instance)
        {
            base.SetInstance(instance);

            // Needs a non-null instance with a character; the name then stays fixed even if a
            // later instance is set.
            name = instance.Character.Name;
        }

        /// <summary>
        /// Retrieve the AI's name;
        /// </summary>
        public override string PlayerName
        {
            get { return name; }
        }
    }
}
