using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;
using Quasar.Global;
using Microsoft.Xna.Framework.Input;
using Quasar.Input;
using Quasar.GameUtils.XBLIG.Avatar;
using Microsoft.Xna.Framework.GamerServices;
using AvatarTennis.Logic.Definition;
using Quasar.GameUtils.Player;
using AvatarTennis.Logic;
using Quasar.Meshes.Text;
using static Quasar.Global.Layout2D;
using Quasar.Meshes;
using Quasar.Textures;
using Quasar.Language;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GameUtils.Template;
using Quasar;

namespace AvatarTennis.Template.Controls
{
    /// <summary>
    /// 2D (image) item of a PlayerSelector
    /// </summary>
    class PlayerSelectorItem : RenderItem
    {
        /// <summary>
        /// Draws the player selection screen for a PlayerSelector: a grid of character icons in the
        /// middle, player panels in a column on each side, markers on each player's chosen grid
        /// cell, and a banner once all players are ready. The constructor splits selector.Size into
        /// left column, grid and right column, builds every child once, and subscribes to the
        /// selector's OnSelect and OnChange events to play sounds. Each frame, DoUpdate moves the
        /// markers to the centers of the chosen cells. Each child reads selector.Players at its own
        /// index to set visibility, tint, alpha and text. A panel rebuilds its avatar only when the
        /// grid index, racket or custom-avatar flag changes.
        /// </summary>
        PlayerIconItem[] iconItems;
        PlayerMarkerItem[] markerItems;
        PlayerSelector selector;
        List<GridIconItem> gridItems = new List<GridIconItem>();

        /// <summary>
        /// Container for a grid icon
        /// </summary>
        class GridIconItem : RenderItem
        {
            /// <summary>
            /// This field keeps the layout as passed in, before the constructor shrinks it. Center
            /// returns its position, and the parent's DoUpdate uses that to place markers.
            /// </summary>
            LayoutData layout;

            public Vector2 Center { get { return layout.position; } }

            /// <summary>
            /// Creates a new instance of GridIconItem
            /// </summary>
            public GridIconItem(LayoutData layout, PlayerSelector.GridItem character)
            {
                this.layout = layout;
                LayoutData outer = layout;
                // The background covers the whole cell. The picture goes inside the 8-pixel border
                // that the next lines remove.
                BorderedRectangle back = new BorderedRectangle(TextureManager.Textures["HUD/ImageSelectBG"], outer, 8);
                this.addMesh(back);
                Layout2D.InsideBorderLayout(outer, 8, out layout);
                // The icon texture is looked up by the character's Id, so every grid character
                // needs a matching texture under GUI/CharacterIcons.
                Sized2DRectangleMesh pic = new Sized2DRectangleMesh(layout, TextureManager.Textures["GUI/CharacterIcons/" + character.Character.Id]);
                this.addMesh(pic);
            }
        }

        /// <summary>
        /// Container for a player's icon
        /// </summary>
        class PlayerIconItem : RenderItem
        {
            TextBoxMesh text;
            TextBoxMesh subtext;
            TextBoxMesh pressAToJoin;
            TextBoxMesh difficulty;
            PlayerSelector selector;
            AvatarPreviewItem avatarPreview;
            Sized2DRectangleMesh bgImage;
            /// <summary>
            /// Slot index into selector.Players. DoUpdate also casts it to PlayerIndex to pick the
            /// tint color.
            /// </summary>
            int index;

            //caching data
            int lastGridIndex = -1;
            /// <summary>
            /// lastGridIndex and lastRacketIndex start at -1, but the constructor overwrites both
            /// with the values used for the first avatar. lastUseCustom starts false, matching that
            /// first avatar, which is built from the character's own description. A slot that
            /// begins with UseCustomAvatar set therefore gets an UpdateData call on its first
            /// frame.
            /// </summary>
            int lastRacketIndex = -1;
            bool lastUseCustom;

            /// <summary>
            /// Creates a new instance of PlayerIconItem
            /// </summary>
            public PlayerIconItem(PlayerSelector selector, LayoutData layout, int index)
            {
                this.selector = selector;
                this.index = index;

                LayoutData nameLayout;
                LayoutData layoutData;

                bool top = true;

                // In doubles, even slots (0 and 2) put the name strip at the top and odd slots (1
                // and 3) at the bottom. In singles the name is always at the top.
                if (selector.MatchType == MatchType.Doubles)
                {
                    top = index % 2 == 0;
                }

                // Singles panels pass 36 as the fixed size for the name split and doubles panels
                // pass 20.
                float padding = selector.MatchType == MatchType.Singles ? 36 : 20;

                if (top) Layout2D.VerticalFixedFloatLayout(layout, padding, 0, out nameLayout, out layoutData);
                else Layout2D.VerticalFloatFixedLayout(layout, padding, 0, out nameLayout, out layoutData);

                if (selector.MatchType == MatchType.Singles)
                {
                    LayoutData subtextLayoutData;
                    // Singles panels only: a separate strip is split off for the character
                    // description. Doubles panels have no subtext, so later code checks subtext
                    // for null.
                    Layout2D.VerticalFloatFixedLayout(layoutData, 48, 0, out subtextLayoutData, out layoutData);
                    subtext = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(subtextLayoutData, HorizontalAlignment.Center, VerticalAlignment.Center), 48, false);
                    this.addMesh(subtext);
                }
                text = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(nameLayout, HorizontalAlignment.Center, VerticalAlignment.Center), 48, false);
                this.addMesh(text);

                // A 9:10 box is fitted into the remaining area for the avatar panel.
                Layout2D.KeepAspectRatio(layoutData, 9 / 10.0f, out layoutData);
                BorderedRectangle back = new BorderedRectangle(TextureManager.Textures["HUD/ImageSelectBG"], layoutData, 8);
                this.addMesh(back);
                // The 8-pixel inset matches the border width of the BorderedRectangle just added,
                // so the racket background sits inside the frame.
                Layout2D.InsideBorderLayout(layoutData, 8, out layoutData);
                this.bgImage = new Sized2DRectangleMesh(layoutData, TextureManager.Textures["GUI/RacketBG"]);
                this.addMesh(bgImage);

                //get data on first init
                PlayerSelector.GridItem character = selector.GetCharacter(selector.Players[index].GridIndex);
                // The first avatar is built from the character's own description and the slot's
                // current racket.
                this.avatarPreview = new AvatarPreviewItem(character.Character.AvatarDescription, RacketDefinitionManager.Instance.Rackets[selector.Players[index].RacketIndex], layoutData);

                //looking left
                if (selector.MatchType == MatchType.Singles) {
                    avatarPreview.LookingLeft = index >= 1;
                } else {
                    avatarPreview.LookingLeft = index >= 2;
                }

                this.addChild(avatarPreview);

                //cache
                lastGridIndex = selector.Players[index].GridIndex;
                lastRacketIndex = selector.Players[index].RacketIndex;

                this.text.Text = character.Character.Name;
                if (subtext != null) { subtext.Text = character.Character.Description; }

                // The join prompt and the difficulty label share this area, with the prompt at the
                // top and the difficulty at the bottom.
                Layout2D.InsideVerticalBorderLayout(layoutData, 5, out layoutData);
                this.pressAToJoin = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(layoutData, 0.8f, HorizontalAlignment.Center, VerticalAlignment.Top), 32, false);
                this.pressAToJoin.Text = "PRESS_A".Translate();

                this.addChild(new RenderItem(this.pressAToJoin));

                this.difficulty = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(layoutData, 0.8f, HorizontalAlignment.Center, VerticalAlignment.Bottom), 32, false);
                // DoUpdate replaces this text every frame with the slot's difficulty text.
                this.difficulty.Text = "".Translate();
                this.addChild(new RenderItem(this.difficulty));
            }

            private void UpdateData(int gridIndex, int racketIndex, bool useCustom)
            {
                PlayerSelector.GridItem character = selector.GetCharacter(gridIndex);
                // When there is no character, the avatar is left unchanged. The cache below is
                // still updated, so the same indices are not tried again until one of them
                // changes.
                if (character != null)
                {
                    PlayerSelector.PlayerSelectData playerSelectData = selector.Players[index];

                    if (character.Character != null)
                    {
                        text.Text = character.Character.Name;
                    }

                    AvatarDescription description;
                    // A custom avatar comes from the PlayerIndex stored in the slot's data.
                    // Otherwise the chosen character's description is used.
                    if (useCustom)
                    {
                        description = AvatarUtils.GetAvatarDescription(playerSelectData.PlayerIndex);
                    }
                    else
                    {
                        description = character.Character.AvatarDescription;
                    }

                    avatarPreview.UpdateContent(description, RacketDefinitionManager.Instance.Rackets[playerSelectData.RacketIndex]);
                    if (subtext != null) { subtext.Text = character.Character.Description; }
                }

                //set caching
                lastGridIndex = gridIndex;
                lastRacketIndex = racketIndex;
                lastUseCustom = useCustom;
            }

            protected override void DoUpdate()
            {
                PlayerSelector.PlayerSelectData data = selector.Players[index];

                int gridIndex = data.GridIndex;
                int racketIndex = data.RacketIndex;
                bool useCustom = data.UseCustomAvatar;

                if (data.IsPlayer)
                {
                    avatarPreview.Visible = true;
                }
                else
                {
                    // For a slot without a human player, the avatar shows only while that slot is
                    // the one being chosen for AI, or once it is selected.
                    avatarPreview.Visible = (data == selector.SelectingAIPlayer) || data.IsSelected;
                }

                // Comparing against the cache keeps the avatar from being rebuilt every frame.
                if (lastGridIndex != gridIndex ||
                    lastRacketIndex != racketIndex || lastUseCustom != useCustom)
                {
                    UpdateData(gridIndex, racketIndex, useCustom);
                }

                if (!data.IsPlayer)
                {
                    bgImage.Diffuse = Vector3.One;
                }
                else
                {
                    // A human slot is tinted halfway between white and that player's color. The
                    // slot index is cast to PlayerIndex, so slot 2 uses PlayerIndex.Three's color.
                    bgImage.Diffuse = Vector3.Lerp(Vector3.One, Player.GetPlayerColor((PlayerIndex)index), 0.5f);
                }

                // The "press A" prompt disappears once a human has joined the slot or the slot is
                // selected.
                pressAToJoin.Alpha = (selector.Players[index].IsPlayer || selector.Players[index].IsSelected) ? 0 : 1;

                difficulty.Alpha = (selector.Players[index].IsPlayer) ? 0 : 1;
                // For human slots the difficulty text is still set every frame but drawn with
                // alpha 0.
                difficulty.Text = AvatarTennis.Logic.Enums.GetAIDifficultyText(selector.Players[index].Difficulty);

                base.DoUpdate();
            }
        }

        /// <summary>
        /// Container for a player's marker on the grid
        /// </summary>
        class PlayerMarkerItem : RenderItem
        {
            Sized2DRectangleMesh rectangle;
            PlayerSelector selector;
            int index;

            /// <summary>
            /// Creates a new instance of PlayerMarkerItem
            /// </summary>
            public PlayerMarkerItem(PlayerSelector selector, int index, Vector2 cellSize)
                : base()
            {
                this.index = index;
                this.selector = selector;
                rectangle = new Sized2DRectangleMesh(new Vector2(54, 34), TextureManager.Textures["GUI/PlayerSelection"]);
                // The PlayerSelection texture is split into tiles by the arguments 2 and 3. Slots
                // 0 to 3 use their own tile while a human holds the slot, and DoUpdate switches
                // any other slot to tile 4.
                rectangle.SetTile(index, 2, 3);

                // The base offset moves the marker from the cell center toward a corner. For a
                // 100×100 cell it is (50 - 33, 50 - 25) = (17, 25).
                rectangle.Offset = new Vector2(cellSize.X / 2 - 4 - 29, cellSize.Y / 2 - 4 - 21);
                if (selector.MatchType == MatchType.Singles)
                {
                    // In singles, the x sign comes from the slot's parity and the y sign from
                    // index / 2. Slot 0 gets (-1, 1), slot 1 gets (1, 1), slot 2 gets (-1, -1) and
                    // slot 3 gets (1, -1).
                    rectangle.Offset *= new Vector2(index % 2 == 0 ? -1 : 1, index / 2 == 0 ? 1 : -1);
                }
                else
                {
                    // In doubles the roles swap. Slots 0 and 1 get the negative x side and slots 2
                    // and 3 the positive side, matching the left and right panel columns. Even
                    // slots get positive y.
                    rectangle.Offset *= new Vector2(index / 2 == 0 ? -1 : 1, index % 2 == 0 ? 1 : -1);
                }

                this.addMesh(rectangle);
            }

            protected override void DoUpdate()
            {
                PlayerSelector.PlayerSelectData data = selector.Players[index];
                if (data.IsPlayer)
                {
                    this.Visible = true;
                    rectangle.SetTile(index, 2, 3);
                }
                else
                {
                    // The marker of a non-human slot shows only while that slot is being chosen
                    // for AI or once it is selected, and uses the shared tile 4.
                    this.Visible = (data == selector.SelectingAIPlayer) || data.IsSelected;
                    rectangle.SetTile(4, 2, 3);
                }

                //color of marker
                if (data.IsSelected) rectangle.Alpha = 1;
                else rectangle.Alpha = GameMath.Interpolate(0.5f, 1, (float)(Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 8) * 0.5 + 0.5));

                base.DoUpdate();
            }
        }

        /// <summary>
        /// Container for countdown item
        /// </summary>
        class CountdownItem : RenderItem
        {
            PlayerSelector selector;
            TextBoxMesh text;

            public CountdownItem(PlayerSelector selector, LayoutData layout)
            {
                this.selector = selector;
                this.text = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(layout, HorizontalAlignment.Center, VerticalAlignment.Center), 64, false);
                this.text.Text = "PLAYERS_SELECTED".Translate();
                // The text's layout offset moves onto the item's transform and the mesh offset is
                // zeroed, so the item's translation now holds the banner's position.
                this.transform.Translation = new Vector3(text.Offset.X, text.Offset.Y, 0);
                this.text.Offset = Vector2.Zero;
                this.addMesh(text);
            }

            protected override void DoUpdate()
            {
                if (selector.AllPlayersReady)
                {
                    this.Visible = true;
                    // Since sin lies in [-1, 1], sin + 1 lies in [0, 2] and is clamped to [0, 1].
                    // The banner stays fully opaque while sin ≥ 0 and dims only over the negative
                    // half, reaching 0 when sin is -1. One cycle takes about 0.79 seconds.
                    text.Alpha = GameMath.Saturate((float)Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 8) + 1);
                }
                else
                {
                    this.Visible = false;
                }

                base.DoUpdate();
            }
        }

        /// <summary>
        /// Creates a new instance of PlayerSelectorItem
        /// </summary>
        public PlayerSelectorItem(PlayerSelector selector)
        {
            this.selector = selector;
            LayoutData layout = new LayoutData(selector.Size);

            LayoutData leftColumn, rest;
            // A 237-wide column is split off on the left with 20 spacing. The next call takes a
            // 237-wide right column from the rest, and what remains becomes the grid area.
            Layout2D.HorizontalFixedFloatLayout(layout, 237, 20, out leftColumn, out rest);

            LayoutData rightColumn, gridArea;
            Layout2D.HorizontalFloatFixedLayout(rest, 237, 20, out rightColumn, out gridArea);

            LayoutData bannerLayout = gridArea;
            // A one-line strip centered on the top edge of gridArea, used for the "all players
            // selected" banner.
            bannerLayout.position += new Vector2(0, gridArea.size.Y * -0.5f - GameTemplate.StandardFont.FontInfo.BaseHeight * 0.5f);
            bannerLayout.size.Y = GameTemplate.StandardFont.FontInfo.BaseHeight;

            // The grid area shrinks by 24 vertically and 20 horizontally before the cells are laid
            // out.
            Layout2D.InsideVerticalBorderLayout(gridArea, 24, out gridArea); //outside container
            Layout2D.InsideHorizontalBorderLayout(gridArea, 20, out gridArea); //borders
            Vector2 itemSize = Vector2.Zero;

            //create grid items inside first container

            for (int i = 0; i < selector.CharacterCount; ++i)
            {
                LayoutData cell;
                // Cell i of a GridSize.X by GridSize.Y grid with spacing 2 is made square. The
                // loop runs to CharacterCount, so gridItems holds exactly one entry per character.
                Layout2D.GridLayout(gridArea, PlayerSelector.GridSize.X, PlayerSelector.GridSize.Y, 2, i, out cell);
                Layout2D.KeepAspectRatio(cell, 1, out cell);
                GridIconItem item = new GridIconItem(cell, selector.GetCharacter(i));
                gridItems.Add(item);
                this.addChild(item);
                // The first cell's size is the offset basis for every marker, since all grid cells
                // come from the same GridLayout call.
                if (i == 0) itemSize = cell.size;
            }


            //create player items inside second container
            iconItems = new PlayerIconItem[selector.MatchType == MatchType.Doubles ? 4 : 2];
            // Both arrays hold 4 slots for doubles and 2 for singles. The marker loop below fills
            // them up to selector.PlayerCount.
            markerItems = new PlayerMarkerItem[selector.MatchType == MatchType.Doubles ? 4 : 2];
            // i picks the side: 0 takes leftColumn and 1 takes rightColumn. Doubles
            // places two slots in each column: 0 and 1 on the left, 2 and 3 on the right.
            for (int i = 0; i < 2; ++i)
            {
                LayoutData container = i == 0 ? leftColumn : rightColumn;
                if (selector.MatchType == MatchType.Doubles)
                {
                    //doubles
                    for (int j = 0; j < 2; ++j)
                    {
                        LayoutData layoutData;
                        // The column is split into one column and two rows, and j picks the row.
                        // Together with the even/odd name placement in PlayerIconItem, slot 0 has
                        // its name above its panel and slot 1 below.
                        Layout2D.GridLayout(container, 1, 2, 0, j, out layoutData);

                        int index = i * 2 + j;
                        iconItems[index] = new PlayerIconItem(selector, layoutData, index);
                        this.addChild(iconItems[index]);
                    }
                }
                else
                {
                    //singles
                    int index = i;

                    // In singles, one slot takes the whole column: slot 0 on the left and slot 1
                    // on the right.
                    iconItems[index] = new PlayerIconItem(selector, container,  index);
                    this.addChild(iconItems[index]);
                }
            }

            //markers
            for (int i = 0; i < selector.PlayerCount; ++i)
            {
                markerItems[i] = new PlayerMarkerItem(selector, i, itemSize);
                this.addChild(markerItems[i]);
            }

            this.addChild(new CountdownItem(selector, bannerLayout));

            // A change in the selector plays the move sound and a selection plays the interaction
            // sound.
            selector.OnSelect += new Action(selector_OnSelect);
            selector.OnChange += new Action(selector_OnChange);
        }

        void selector_OnChange()
        {
            GameTemplate.MoveAudio.Start();
        }

        void selector_OnSelect()
        {
            GameTemplate.InteractionAudio.Start();
        }

        protected override void DoUpdate()
        {
            for (int i = 0; i < selector.PlayerCount; ++i)
            {
                int gridIndex = selector.Players[i].GridIndex;
                // Every frame, each marker moves to the center of its player's chosen grid cell,
                // and its mesh offset then places it in a corner. GridIndex has to stay below
                // CharacterCount because gridItems holds only that many cells.
                markerItems[i].Transform.Translation = gridItems[gridIndex].Center.ToVector3();
            }

            base.DoUpdate();
        }
    }
}
