/*
 * Runs the exhibition character-select screen. Each local gamepad joins a player slot, moves a
 * cursor over a 4-by-3 character grid, cycles rackets and confirms with A. Slots that no pad owns
 * are AI slots, and the main player's pad picks for them. Update drives everything once per frame
 * in a fixed order: AI slots, then human slots, then joining, leaving and cancelling, then the
 * ready countdown. All these steps share the PlayerSelectData entries in players; a slot is human
 * when it holds a PlayerIndex and AI otherwise.
 */
namespace AvatarTennis.Template.Controls
{
    using System;
    using System.Security;
    using System.Collections.Generic;
    using AvatarTennis.Logic;
    using AvatarTennis.Logic.Definition;
    using AvatarTennis.Logic.Mode.Tennis;
    using Microsoft.Xna.Framework;
    using Quasar;
    using Quasar.Global;
    using Quasar.GUI;
    using Quasar.GUI.Controls;
    using Quasar.Input;
    using QGL = Quasar.GameUtils.Logic;
    using QP = Quasar.GameUtils.Game.PlatformInterface;

    class PlayerSelector : InteractiveControl, IAutoTemplate
    {
        public const string Type = "PlayerSelector";


        /// <summary>
        /// Columns by rows of the character grid. UpdatePlayer's wrap-around arithmetic reads X as
        /// the row width and Y as the row count, so a 4-wide grid has rows starting at 0, 4 and 8.
        /// </summary>
        public static readonly Int2 GridSize = new Int2(4, 3);
        /// <summary>
        /// Delay between the moment every slot has a pick and OnAccept, in the units of
        /// Timer.DefaultTimer.TimeSince, measured from countdownStart.
        /// </summary>
        public const int COUNTDOWN = 2000;
        private const Boolean ForceOnline = false;

        public event Action OnCancel;
        public event Action OnAccept;
        public event Action OnSelect;
        public event Action OnChange;

        public override string ControlType { get { return Type; } }

        /// <summary>
        /// One slot of the match, human when playerIndex is set and AI when it is null. Either kind
        /// holds a cursor position and racket index and, once confirmed, the chosen character and
        /// racket; IsSelected is the flag every readiness check reads.
        /// </summary>
        public class PlayerSelectData
        {
            // Player
            PlayerIndex? playerIndex;

            // AI
            FixedCharacterDefinition character;
            RacketDefinition racket;
            AIDifficulty difficulty;

            public Boolean IsPlayer { get { return playerIndex != null; } }
            /// <summary>
            /// Falls back to PlayerIndex.One for AI slots, so callers test IsPlayer first to avoid
            /// matching pad one.
            /// </summary>
            public PlayerIndex PlayerIndex { get { return playerIndex ?? PlayerIndex.One; } }
            public FixedCharacterDefinition Selection { get { return character; } }
            public RacketDefinition Racket { get { return racket; } }
            public AIDifficulty Difficulty { get { return difficulty; } }
            public Boolean IsSelected { get { return character != null; } }

            public int GridIndex { get { return gridIndex; } }
            public int RacketIndex { get { return racketIndex; } }
            public Boolean UseCustomAvatar { get { return useCustomAvatar; } }

            private int gridIndex;
            private int racketIndex;
            private Boolean useCustomAvatar;

            public void SwitchUseCustomAvatar()
            {
                useCustomAvatar = !useCustomAvatar;
            }

            public void ClearSelection()
            {
                character = null;
            }

            public void SetPlayer(PlayerIndex player)
            {
                playerIndex = player;
            }

            public void SetDifficulty(AIDifficulty difficulty)
            {
                this.difficulty = difficulty;
            }

            public void SetSelection(FixedCharacterDefinition character, RacketDefinition racket)
            {
                this.character = character;
                this.racket = racket;
            }

            public void SetGridIndex(int gridIndex)
            {
                this.gridIndex = gridIndex;
            }

            public void SetRacketIndex(int racketIndex)
            {
                this.racketIndex = racketIndex;
            }

            /// <summary>
            /// Turns a human slot back into an unpicked AI slot when its pad leaves; cursor, racket
            /// index and difficulty keep their values.
            /// </summary>
            public void ClearPlayer()
            {
                playerIndex = null;
                character = null;
                useCustomAvatar = false;
            }

            /// <summary>
            /// New slots start as AI with Medium difficulty, a cursor at grid index 0 and the index
            /// of a randomly drawn racket.
            /// </summary>
            public PlayerSelectData()
            {
                this.playerIndex = null;
                this.racketIndex = RacketDefinitionManager.Instance.GetDefinitionIndex(RacketDefinitionManager.Instance.RandomDefinition());
                this.difficulty = AIDifficulty.Medium;
            }
        }

        public class GridItem
        {
            FixedCharacterDefinition character;
            public FixedCharacterDefinition Character { get { return this.character; } }

            public GridItem(FixedCharacterDefinition character)
            {
                this.character = character;
            }
        }

        public List<PlayerSelectData> Players { get { return players; } }

        public int CharacterCount { get { return characters.Count; } }

        /// <summary>
        /// Returns null for an index outside the character list instead of throwing.
        /// </summary>
        public GridItem GetCharacter(int index)
        {
            return GameMath.Between(0, characters.Count - 1, index) ? characters[index] : null;
        }

        public int PlayerCount { get { return playerCount; } }

        public MatchType MatchType { get { return matchType; } }

        public Boolean AllPlayersReady { get { return allPlayersReady; } }

        /// <summary>
        /// Counts down from COUNTDOWN after the last pick; only meaningful while AllPlayersReady is
        /// true, and negative once the countdown has passed.
        /// </summary>
        public int CountdownTimeLeft
        {
            get
            {
                return COUNTDOWN - (int)Timer.DefaultTimer.TimeSince(this.countdownStart);
            }
        }

        /// <summary>
        /// Pane count passed to the sign-in prompt: a player count of three is rounded up to four,
        /// other counts pass through.
        /// </summary>
        private int PaneCount
        {
            get
            {
                return playerCount == 3 ? 4 : playerCount;
            }
        }

        /// <summary>
        /// Pointer clicks are ignored; the control is driven only by the gamepad groups created in
        /// the constructor.
        /// </summary>
        public override Boolean CheckClick(PointDevice pointDevice, PointStatus status, int index, Vector2 position)
        {
            return false;
        }

        /// <summary>
        /// Pad that opened the screen. It owns slot 0, is the pad that picks characters for AI
        /// slots, and pressing B never makes it leave.
        /// </summary>
        PlayerIndex mainPlayer;
        /// <summary>
        /// Set when the main pad confirms its pick and cleared when that pick is cancelled; AI
        /// slots are only edited while it is true.
        /// </summary>
        bool mainPlayerSelected;
        /// <summary>
        /// Whether each of the four pads, indexed by PlayerIndex, has joined; the second loop of
        /// CheckActivePlayers turns these flags into slot ownership.
        /// </summary>
        Boolean[] active = new Boolean[4];
        List<PlayerSelectData> players;
        private List<PlayerIndex> validPlayers = new List<PlayerIndex>();
        private List<GridItem> characters = new List<GridItem>();
        /// <summary>
        /// One input group per pad, registered with the InputManager in the constructor and looked
        /// up by pad index.
        /// </summary>
        DefaultXboxGamepadGroup[] inputGroup = new DefaultXboxGamepadGroup[4];
        private int playerCount;
        AIDifficulty aiDifficulty = AIDifficulty.Medium;
        MatchType matchType;
        private Boolean allPlayersReady = false;
        /// <summary>
        /// Timer.DefaultTimer.TotalTime at the moment the last slot received a pick.
        /// </summary>
        private long countdownStart = 0;

        /// <summary>
        /// Slot count comes from the exhibition setup: Singles gives 2 and Doubles 4, and any other
        /// match type adds no slots. Slot 0 goes to the main player. All four pads get input
        /// groups, but only the main pad starts active. Grid order follows the order in which
        /// FixedCharacterDefinitionManager lists characters.
        /// </summary>
        public PlayerSelector(Layout layout, PlayerIndex mainPlayer) : base(layout)
        {
            this.Size = new Vector2(Engine.GUIWidth * 0.9f, Engine.GUIHeight * 0.6f);
            this.mainPlayer = mainPlayer;
            this.players = new List<PlayerSelectData>(4);
            TennisPersistentGameData data = QGL.Mode.GameManager.PersistentData as TennisPersistentGameData;
            ExhibitionSetup setup = data.ExhibitionSetup;
            this.matchType = setup.MatchType;
            switch (setup.MatchType)
            {
                case MatchType.Singles: playerCount = 2; break;
                case MatchType.Doubles: playerCount = 4; break;
            }

            for(int i = 0; i < playerCount; i++)
            {
                this.players.Add(new PlayerSelectData());
            }

            this.players[0].SetPlayer(mainPlayer);

            for (int i = 0; i < 4; i++)
            {
                inputGroup[i] = InputManager.Instance.CreateXboxGamepadGroup((PlayerIndex)i);
                InputManager.Instance.AddInputGroup(inputGroup[i]);
                inputGroup[i].Update();
                active[i] = false;
            }

            active[(int)mainPlayer] = true;

            foreach (FixedCharacterDefinition def in FixedCharacterDefinitionManager.Instance.Characters)
            {
                this.characters.Add(new GridItem(def));
            }
        }

        /// <summary>
        /// Order matters here. AI slots update before human slots, so a main-player pick that sets
        /// mainPlayerSelected only lets that pad drive AI slots from the next Update. Joins and
        /// leaves run last, so a joining pad takes its slot this frame and moves its cursor from
        /// the next one. OnAccept is raised on every Update after the countdown has passed, for as
        /// long as all slots stay ready.
        /// </summary>
        public override void Update()
        {
            if (InputManager.MenuSecondary())
            {
                // The secondary menu button opens the platform sign-in prompt, sized by PaneCount.
                QP.Instance.ShowSignIn(PaneCount, ForceOnline);
            }

            UpdateAIPlayers();
            UpdateLocalPlayers();
            CheckActivePlayers();

            if (allPlayersReady && Timer.DefaultTimer.TimeSince(this.countdownStart) > COUNTDOWN)
            {
                if (this.OnAccept != null) this.OnAccept();
            }
        }

        /// <summary>
        /// Handles joining, backing out and dropping for all four pads, then reconciles slot
        /// ownership with the active flags. A pad joins by pressing A only if the platform reports
        /// a gamer for it; otherwise the sign-in prompt opens and the pad stays out.
        /// </summary>
        private void CheckActivePlayers()
        {
            for (int i = 0; i < 4; i++)
            {
                PlayerIndex index = (PlayerIndex)i;

                if (!this.active[i] && inputGroup[i].ButtonA())
                {
                    this.active[i] = true;

                    if (!this.CheckValidPlayer(index))
                    {
                        QP.Instance.ShowSignIn(PaneCount, ForceOnline);
                        this.active[i] = false;
                        continue;
                    }
                }

                // This player cancels
                if (inputGroup[i].ButtonB())
                {
                    // Anybody selected yet?
                    Boolean anySelected = false;
                    for (int j = 0; j < this.players.Count; ++j)
                    {
                        anySelected |= this.players[j].IsSelected;
                    }

                    // With no slot picked at all, B leaves the screen through OnCancel; the rest
                    // of the B handling still runs this frame.
                    if (!anySelected && OnCancel != null) OnCancel();

                    //If you are main player and there are CPU players who are active and marked ready, cancel those first
                    if (mainPlayer == index)
                    {

                        // Searches from the highest slot down, which undoes AI picks in reverse
                        // order of picking. In Doubles with AI slots 2 and 3 both picked, the
                        // first B clears slot 3, the next clears slot 2, and only then does B
                        // reach the main player's own pick.
                        bool clearedCPUPlayer = false;
                        for (int j = this.playerCount - 1; j >= 0; --j)
                        {
                            PlayerSelectData playerData = this.players[j];
                            if (!playerData.IsPlayer && playerData.IsSelected)
                            {
                                clearedCPUPlayer = true;
                                playerData.ClearSelection();
                                allPlayersReady = false;
                                break;
                            }
                        }

                        if (clearedCPUPlayer)
                            continue;
                    }

                    // B on a confirmed pick unconfirms it. B with no pick makes a non-main pad
                    // leave, and the reconciliation loop below turns its slot back into AI.
                    PlayerSelectData ownSlot = this.GetPlayer(index);
                    if (ownSlot != null)
                    {
                        if (ownSlot.IsSelected)
                        {
                            ownSlot.ClearSelection();
                            allPlayersReady = false;

                            if (mainPlayer == index)
                            {
                                // This also stops the main pad from driving AI slots until it
                                // picks again.
                                mainPlayerSelected = false;
                            }
                        }
                        else
                        {
                            if (mainPlayer != index)
                                this.active[i] = false;
                        }
                    }
                }
                else if (!Gamepad.Instance(index).Connected)
                {
                    // Disconnected pads drop out, the main pad included.
                    this.active[i] = false;
                }
                else if (!this.CheckValidPlayer(index))
                {
                    // A pad whose gamer is no longer reported drops out too.
                    this.active[i] = false;
                }
            }

            // An inactive pad's slot reverts to AI and cancels readiness. An active pad without a
            // slot takes the first AI slot that has no pick; if there is none, the pad stays
            // active without a slot and is retried on the next Update.
            for (int i = 0; i < 4; i++)
            {
                PlayerSelectData playerData = this.GetPlayer((PlayerIndex)i);
                if (!this.active[i])
                {
                    if (playerData != null)
                    {
                        playerData.ClearPlayer();
                        allPlayersReady = false;
                    }
                }
                else if (playerData == null)
                {
                    playerData = GetFirstAvailablePlayer();
                    if (playerData != null)
                    {
                        playerData.SetPlayer((PlayerIndex)i);
                    }
                }
            }
        }

        /// <summary>
        /// The AI slot the main pad is editing this frame, or null; reset at the start of each
        /// UpdateAIPlayers.
        /// </summary>
        private PlayerSelectData selectingAIPlayer;
        public PlayerSelectData SelectingAIPlayer { get { return this.selectingAIPlayer; } }

        /// <summary>
        /// Only the first AI slot without a pick is edited per Update, in slot order. A pick there
        /// runs the readiness check, and the next unpicked AI slot becomes the target on the
        /// following Update.
        /// </summary>
        private void UpdateAIPlayers()
        {
            this.selectingAIPlayer = null;
            if (!this.mainPlayerSelected)
                return;

            for (int i = 0; i < this.playerCount; ++i)
            {
                PlayerSelectData player = this.players[i];
                if (player.IsPlayer || player.IsSelected) continue;
                this.selectingAIPlayer = player;

                if (!this.UpdatePlayer(player, this.mainPlayer))
                    break;
           
                CheckAllPlayersReady();
                return;
            }
        }

        /// <summary>
        /// Each human slot without a pick is driven by its own pad.
        /// </summary>
        private void UpdateLocalPlayers()
        {
            for (int i = 0; i < this.playerCount; ++i)
            {
                PlayerSelectData player = this.players[i];
                if (!player.IsPlayer || player.IsSelected) continue;
                
                Boolean selected = this.UpdatePlayer(player, player.PlayerIndex);
                if (selected)
                {
                    if (this.mainPlayer == player.PlayerIndex)
                    {
                        // When the main pad confirms, any AI picks are wiped so AI slots are
                        // chosen again after the main player's choice, and the main pad takes over
                        // AI selection.
                        this.ClearSelectedAIPlayers();
                        this.mainPlayerSelected = true;
                    }
                }

                if (selected)
                {
                    CheckAllPlayersReady();
                }
            }
        }

        /// <summary>
        /// Marks the match ready only when every slot has a pick, and restarts the countdown from
        /// the current time. A single unpicked slot, human or AI, leaves the ready flag as it was.
        /// </summary>
        private void CheckAllPlayersReady()
        {
            bool anyDeclined = false;
            foreach (PlayerSelectData data in this.players)
            {
                if (!data.IsSelected)
                {
                    anyDeclined = true;
                    break;
                }
            }

            if (!anyDeclined)
            {
                this.allPlayersReady = true;
                this.countdownStart = Timer.DefaultTimer.TotalTime;
            }
        }

        /// <summary>
        /// Applies one frame of pad input to a slot and returns true when A confirms a pick. Cursor
        /// moves wrap within the grid and are then clamped to the real character count. Shoulders
        /// cycle rackets, Y toggles the custom avatar for humans and triggers change AI difficulty.
        /// Cursor and racket indices are written back only when nothing is confirmed.
        /// </summary>
        private Boolean UpdatePlayer(PlayerSelectData player, PlayerIndex index)
        {
            DefaultXboxGamepadGroup inputGroup = this.inputGroup[(int)index];
            int gridIndex = player.GridIndex;
            int racketIndex = player.RacketIndex;

            if (inputGroup.LeftRepeat())
            {
                if (this.OnChange != null) this.OnChange();
                // Left on the first column wraps to the last column of the same row: 4 goes to 7.
                if (gridIndex % GridSize.X == 0)
                    gridIndex += GridSize.X - 1;
                else
                    --gridIndex;
            }

            if (inputGroup.RightRepeat())
            {
                // With 10 characters, right from 7 gives 4, and right from 9, the last character,
                // gives 8.
                if (this.OnChange != null) this.OnChange();
                // Right on the last column, or on the last character, wraps to the row's start.
                if (gridIndex % GridSize.X == GridSize.X - 1 || gridIndex == this.CharacterCount - 1)
                    gridIndex = (gridIndex / GridSize.X) * GridSize.X;
                else
                    ++gridIndex;
            }

            if (inputGroup.UpRepeat())
            {
                if (this.OnChange != null) this.OnChange();
                // Up from the top row jumps to the bottom row: 1 goes to 9.
                if (gridIndex < GridSize.X)
                    gridIndex += GridSize.X * (GridSize.Y - 1);
                else
                    gridIndex -= GridSize.X;
            }

            if (inputGroup.DownRepeat())
            {
                if (this.OnChange != null) this.OnChange();
                // Down from the bottom row returns to the top: 10 goes to 2.
                if (gridIndex >= GridSize.X * (GridSize.Y - 1))
                    gridIndex -= GridSize.X * (GridSize.Y - 1);
                else
                    gridIndex += GridSize.X;
            }

            if (inputGroup.RightShoulderRepeat())
            {
                if (this.OnChange != null) this.OnChange();
                do
                {
                    // Skips rackets whose IsAvailable is false and wraps past the end of the list.
                    racketIndex = (racketIndex + 1) % RacketDefinitionManager.Instance.Rackets.Count;
                }
                while (!RacketDefinitionManager.Instance.Rackets[racketIndex].IsAvailable);
            }

            if (inputGroup.LeftShoulderRepeat())
            {
                if (this.OnChange != null) this.OnChange();
                do
                {
                    // Adding Count before subtracting one keeps the left operand of the modulo
                    // non-negative: from 0 with 5 rackets this gives (0 + 5 - 1) % 5 = 4.
                    racketIndex = (racketIndex + RacketDefinitionManager.Instance.Rackets.Count - 1) % RacketDefinitionManager.Instance.Rackets.Count;
                }
                while (!RacketDefinitionManager.Instance.Rackets[racketIndex].IsAvailable);
            }

            if (inputGroup.ButtonY() && player.IsPlayer)
            {
                player.SwitchUseCustomAvatar();
            }

            if (!player.IsPlayer)
            {
                if (inputGroup.LeftTriggerRepeat())
                {
                    // Difficulty moves by integer enum value, no lower than 0 and no higher than
                    // VeryHard.
                    player.SetDifficulty((AIDifficulty)Math.Max(0, (int)player.Difficulty - 1));
                }

                if (inputGroup.RightTriggerRepeat())
                {
                    player.SetDifficulty((AIDifficulty)Math.Min((int)AIDifficulty.VeryHard, (int)player.Difficulty + 1));
                }
            }

            // Wrapping can land on empty cells past the last character, and clamping pulls them
            // back: with 10 characters, up from 2 gives 10, which becomes 9.
            gridIndex = GameMath.Clamp(0, this.characters.Count - 1, gridIndex);

            if (inputGroup.ButtonA())
            {
                // The pick uses the cursor and racket after this frame's moves.
                player.SetSelection(this.GetCharacter(gridIndex).Character, RacketDefinitionManager.Instance.Rackets[racketIndex]);
                if (this.OnSelect != null) this.OnSelect();

                return true;
            }

            player.SetGridIndex(gridIndex);
            player.SetRacketIndex(racketIndex);

            return false;
        }

        /// <summary>
        /// Clears the picks of AI slots only, leaving human slots and all cursors untouched.
        /// </summary>
        private void ClearSelectedAIPlayers()
        {
            foreach (PlayerSelectData player in this.players)
            {
                if (player.IsPlayer)
                    continue;

                player.ClearSelection();
            }
        }

        /// <summary>
        /// Returns null when the pad holds no slot, whether or not it has joined.
        /// </summary>
        private PlayerSelectData GetPlayer(PlayerIndex index)
        {
            foreach (PlayerSelectData player in this.players)
                if (player.IsPlayer && player.PlayerIndex == index) return player;

            return null;
        }

        /// <summary>
        /// First AI slot with no pick, the only kind a joining pad may take; null when there is
        /// none.
        /// </summary>
        private PlayerSelectData GetFirstAvailablePlayer()
        {
            foreach(PlayerSelectData player in this.players)
                if (!player.IsPlayer && !player.IsSelected) return player;

            return null;
        }

        /// <summary>
        /// A pad counts as valid only while the platform interface returns a gamer for it.
        /// </summary>
        private Boolean CheckValidPlayer(PlayerIndex index)
        {
            return QP.Instance.GetGamer(index) != null;
        }

        /// <summary>
        /// Builds the visual element for this control, bound to this selector.
        /// </summary>
        public Element CreateElement()
        {
            return new PlayerSelectorItem(this);
        }
    }
}
