/*
 * Draws a racket selection screen driven by a RacketSelector. The constructor splits the area into
 * a grid of racket icons with a vertical scrollbar, a details panel, and an avatar preview that
 * holds the current racket model. A fixed set of ITEMS_PER_PAGE icons is created once. Whenever
 * the selector raises OnChange, these icons are re-pointed at BaseIndex + i, and the preview,
 * scrollbar and details are refreshed. OnSelect shows why a locked racket cannot be chosen.
 * ProgressBarItem is a separate bar whose fill shrinks from the right in proportion to Value /
 * maxValue, with the number shown beside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Quasar;
using Quasar.Scenes;
using Quasar.Meshes;
using Quasar.Elements;
using Quasar.Meshes.Text;
using Quasar.Language;
using Quasar.GUI;
using Quasar.Global;
using static Quasar.Global.Layout2D;
using Quasar.GameUtils.GUI;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.Textures;
using Quasar.Shaders;


using Quasar.Xml;



using Microsoft.Xna.Framework.Input.Touch;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using AvatarTennis.Template;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;


using AvatarTennis.Logic.Mode.Tennis;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;

namespace AvatarTennis.Template.Controls
{
    class RacketSelectorItem : RenderItem
    {
        private ScrollbarItem scrollbar;
        private RacketSelector racketSelector;
        private AvatarPreviewItem avatarPreview;
        private List<RacketIcon> racketList;

        private RacketDetails details;

        public RacketSelectorItem(RacketSelector racketSelector)
        {
            this.racketSelector = racketSelector;

            LayoutData layout = new LayoutData(racketSelector.Size);



            // A fixed strip 40% of the selector's width is split off and discarded (out _), and
            // only the remaining part is kept. GrowRight then shrinks that part by 8% of the GUI
            // width.
            HorizontalFixedFloatLayout(layout, racketSelector.Size.X * .4f, 0, out _, out layout);
            GrowRight(layout, -Engine.GUIWidth * .08f, out layout);

            LayoutData szDetails, szGrid;
            // The remaining area is split into two cells: index 0 holds the icon grid and index 1
            // holds the details panel, which is then pulled in 10 units on its left as a gap.
            GridLayout(layout, 2, 1, 0, 0, out szGrid);
            GridLayout(layout, 2, 1, 0, 1, out szDetails);
            GrowLeft(szDetails, -10, out szDetails);

            this.details = new RacketDetails(szDetails);
            addChild(this.details);

            LayoutData scrollbarLayout;

            // A 28-unit-wide strip of the grid area is split off for the scrollbar and inset 4
            // units vertically; szGrid keeps the rest for the icons.
            HorizontalFloatFixedLayout(szGrid, 28, 0, out scrollbarLayout, out szGrid);
            InsideVerticalBorderLayout(scrollbarLayout, 4, out scrollbarLayout);

            scrollbar = new ScrollbarItem(scrollbarLayout, true);
            scrollbar.MarkerSize = 4;
            addChild(scrollbar);

            const int totalButtons = RacketSelector.ITEMS_PER_PAGE;

            racketList = new List<RacketIcon>();
            // The last GridLayout argument is the cell index, so icon i fills cell i of a
            // NUM_COLUMNS by NUM_ROWS grid, and the icons cover exactly one page.
            for (int i = 0; i < totalButtons; i++)
            {
                LayoutData cell;
                GridLayout(szGrid, RacketSelector.NUM_COLUMNS, RacketSelector.NUM_ROWS, 0, i, out cell);

                RacketIcon racketIcon = new RacketIcon(cell, i, racketSelector);
                racketIcon.UpdateData();

                racketList.Add(racketIcon);
                addChild(racketIcon);
            }

            // The preview uses a fixed position of (-350, 0) and a fixed size of 512 by 512,
            // independent of the computed layouts.
            LayoutData previewLayout = new LayoutData(new Vector2(-350f, 0), new Vector2(512f, 512f));

            avatarPreview = new AvatarPreviewItem(previewLayout);
            addChild(avatarPreview);


            racketSelector.OnChange += OnChange;
            racketSelector.OnSelect += OnSelect;
            // The constructor ends by calling OnChange, which syncs the icons, preview and details
            // with the selector and also plays the move sound once.
            updateScrollbar();
            updateAvatar();
            OnChange();
        }

        private void OnSelect(bool validRacket)
        {
            GameTemplate.InteractionAudio.Start();

            if (!validRacket)
            {
                // Only a rejected selection is explained: a racket that needs another game names
                // the first game in GamesNeeded; any other locked racket shows RequiredRank + 1,
                // so a RequiredRank of 0 reads as 1.
                RacketDefinition racketDefinition = RacketDefinitionManager.Instance.GetDefinition(racketSelector.CurrentIndex);
                string message;
                if (racketDefinition.NeedsGame)
                {
                    message = string.Format(LanguageExtender.Translate("PURCHASE_{0}_TO_UNLOCK"), CrossPromotionManager.Instance.GetGameName(racketDefinition.GamesNeeded[0]));
                }
                else
                {
                    message = string.Format(LanguageExtender.Translate("RACKET_LOCKED_{0}"), racketDefinition.RequiredRank + 1);
                }
                
                racketSelector.Layout.ShowMessage(LanguageExtender.Translate("RACKET_LOCKED_TITLE"), message);
            }
        }

        private void updateAvatar()
        {
            // The racket model is loaded from the rackets folder by the current definition's Id on
            // every change and handed to the preview as its prop.
            Element racket = ModelLoader.LoadModelDefinition("/Models/Rackets/Models", RacketDefinitionManager.Instance.GetDefinition(racketSelector.CurrentIndex).Id);
            avatarPreview.SetPropElement(racket);

        }

        private void updateScrollbar()
        {
            // The row count uses ceiling division: 10 definitions in 4 columns give (10 + 3) / 4 =
            // 3 rows. BaseItem is the row of the first visible racket, so a BaseIndex of 8 gives
            // row 2.
            scrollbar.TotalItems = (RacketDefinitionManager.Instance.DefinitionCount + RacketSelector.NUM_COLUMNS - 1) / RacketSelector.NUM_COLUMNS;
            scrollbar.BaseItem = racketSelector.BaseIndex / RacketSelector.NUM_COLUMNS;
        }

        private void OnChange()
        {
            // Icons whose new index passes DefinitionCount are hidden by UpdateData rather than
            // removed.
            for (int i = 0; i < racketList.Count; i++)
            {
                var button = racketList[i];
                button.SetIndex(racketSelector.BaseIndex + i);
                button.UpdateData();
            }

            updateAvatar();
            updateScrollbar();
            details.SetRacket(RacketDefinitionManager.Instance.GetDefinition(racketSelector.CurrentIndex));

            GameTemplate.MoveAudio.Start();
        }

        private class RacketIcon : RenderItem
        {
            private Sized2DRectangleMesh mesh;
            private Sized2DRectangleMesh gradient;
            private BorderedRectangle selectionMesh;

            private RacketSelector selector;

            private bool unlocked;

            /// <summary>
            /// Only a changed, non-negative index is applied. Because index starts at -1, the first
            /// call from the constructor always looks up the definition, caches its unlock state
            /// from the career data and picks its tile from the 8 by 8 icon sheet.
            /// </summary>
            public void SetIndex(int index)
            {
                if (this.index != index && index >= 0)
                {
                    var racket = RacketDefinitionManager.Instance.GetDefinition(index);
                    this.index = index;
                    var data = (TennisPersistentGameData)GameManager.PersistentData;
                    this.unlocked = data.CareerData.RacketUnlockManager.IsUnlocked(racket);

                    mesh.SetTile(racket.IconIndex, 8, 8);
                }
            }

            private int index = -1;

            public RacketIcon(LayoutData layout, int index, RacketSelector selector)
            {
                this.selector = selector;
                // The cell is made square, the background border fills it, the gradient and icon
                // sit 8 units inside, and the selection border extends 4 units beyond the icon
                // area while starting fully transparent.
                KeepAspectRatio(layout, 1, out layout);
                transform.Translation = new Vector3(layout.position.X, layout.position.Y, 0);


                BorderedRectangle border = new BorderedRectangle(TextureManager.Textures["HUD/ImageSelectBG"], layout.size, 19);
                addMesh(border);

                InsideBorderLayout(layout, 8f, out layout);
                gradient = new Sized2DRectangleMesh(layout.size, TextureManager.Textures["GUI/RacketBG"]);
                addMesh(gradient);
                 mesh = new Sized2DRectangleMesh(layout.size, TextureManager.Textures["GUI/RacketIcons"]);
                addMesh(mesh);

                OutsideBorderLayout(layout, 4f, out layout);
                selectionMesh = new BorderedRectangle(TextureManager.Textures["HUD/SquareBorder"], layout.size, 6);
                selectionMesh.Shader = ShaderManager.Shaders["GUI"];
                selectionMesh.Alpha = 0;
                addMesh(selectionMesh);

                SetIndex(index);
            }

            protected override void DoUpdate()
            {
                // The selected icon (visible selection border) pulses its scale between 1.05 and
                // 1.15 following sin(6t); every other icon stays at scale one.
                if (selectionMesh.Alpha > 0)
                {
                    base.Transform.Scale = new Vector3(1.1f + .05f * (float)(Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 6)));
                }
                else
                    base.Transform.Scale = Vector3.One;
                base.DoUpdate();
            }



            /// <summary>
            /// An icon past the last definition is hidden. A visible icon shows its selection
            /// border only when it matches the selector's current index, and a locked racket's icon
            /// is drawn with zero diffuse.
            /// </summary>
            public void UpdateData()
            {
                if (index < RacketDefinitionManager.Instance.DefinitionCount)
                {
                    Visible = true;
                    selectionMesh.Alpha = selector.CurrentIndex == index ? 1 : 0;
                    mesh.Diffuse = unlocked ? Vector3.One : Vector3.Zero;
                }
                else
                {
                    Visible = false;
                }
            }
        }

        private class RacketDetails : RenderItem
        {
            private TextBoxMesh title;

            private List<TextBoxMesh> skillNames;
            private List<TextBoxMesh> skillValues;

            public RacketDetails(LayoutData layout)
            {
                // The panel is split into 8 rows after an 8-unit vertical inset: row 0 is the
                // title, drawn with a diffuse of UnitX, and rows 1 onward are one name/value pair
                // per skill category.
                InsideVerticalBorderLayout(layout, 8, out layout);

                LayoutData szTitle;

                GridLayout(layout, 1, 8, 0, 0, out szTitle);
                title = new TextBoxMesh(BitmapFontManager.Fonts["StandardSelected"], new TextBoxDrawProperties(szTitle, HorizontalAlignment.Left, VerticalAlignment.Top), 40, true);
                title.Diffuse = Vector3.UnitX;
                addMesh(title);

                skillNames = new List<TextBoxMesh>((int)SkillCategories.Count);
                skillValues = new List<TextBoxMesh>((int)SkillCategories.Count);

                for (int k = 0; k < (int)SkillCategories.Count; k++)
                {
                    LayoutData row;
                    GridLayout(layout, 1, 8, 0, k + 1, out row);

                    TextBoxMesh nameText = new TextBoxMesh(BitmapFontManager.Fonts["Standard"], new TextBoxDrawProperties(row, HorizontalAlignment.Left, VerticalAlignment.Top), 15, true);
                    skillNames.Add(nameText);
                    addMesh(nameText);

                    TextBoxMesh valueText = new TextBoxMesh(BitmapFontManager.Fonts["StandardSelected"], new TextBoxDrawProperties(row, HorizontalAlignment.Left, VerticalAlignment.Top), 8, true);
                    skillValues.Add(valueText);
                    addMesh(valueText);

                }

                // Details start out showing definition 0 until OnChange supplies the current
                // racket.
                SetRacket(RacketDefinitionManager.Instance.GetDefinition(0));
            }

            public void SetRacket(RacketDefinition definition)
            {
                title.StringBuilder.Length = 0;
                title.StringBuilder.Append(definition.Name);

                int k = 0;

                // For each category, the first modifier with that key supplies the value. Only
                // nonzero values are written, packed into consecutive rows k with no gaps. For
                // example, +2 on category 1 and -1 on category 3 fill rows 0 and 1. Since k never
                // exceeds i, each row written has already been cleared in this pass, and rows
                // after the last one written stay empty.
                for (int i = 0; i < (int)SkillCategories.Count; i++)
                {
                    skillNames[i].StringBuilder.Length = 0;
                    skillValues[i].StringBuilder.Length = 0;

                    int skillValue = 0;

                    foreach (var modifier in definition.StatModifiers)
                    {
                        if ((int)modifier.Key == i)
                        {
                            skillValue = modifier.Value;
                            break;
                        }
                    }

                    if (skillValue != 0)
                    {
                        skillNames[k].StringBuilder.Append(Enums.GetSkillCategoryText((SkillCategories)i));
                        // The value is placed 10 units to the right of the measured width of the
                        // category name, on the same row.
                        skillValues[k].Offset = skillNames[k].Offset + new Vector2(10 + GameTemplate.StandardFont.MeasureString(Enums.GetSkillCategoryText((SkillCategories)i)), 0);

                        // Positive values get an explicit '+' and a diffuse of UnitY; negative
                        // values get a diffuse of UnitX.
                        if (skillValue > 0)
                        {
                            skillValues[k].StringBuilder.Append('+');
                            skillValues[k].Diffuse = Vector3.UnitY;
                        }
                        else if (skillValue < 0)
                        {
                            // AppendNumber below writes the minus sign itself.
                            skillValues[k].Diffuse = Vector3.UnitX;
                        }

                        skillValues[k].StringBuilder.AppendNumber(skillValue);

                        k++;
                    }

                }
            }

        }
    }

    class ProgressBarItem : RenderItem
    {
        Quasar.Global.Layout2D.LayoutData progressLayout;
        Sized2DRectangleMesh progressMesh;

        TextBoxMesh valueText;

        private int maxValue;

        protected int value;

        public int Value
        {
            get { return value; }
            // Values above maxValue are clamped to it, and every assignment redraws the bar and
            // its number.
            set { this.value = Math.Min(maxValue, value); updateBar(); }
        }

        private void updateBar()
        {
            // The fill shrinks from the right by the unfilled fraction. With maxValue 100 and
            // value 25, v is .25, the fill loses .75 of its width and covers the left quarter.
            var v = (float)value / maxValue;

            LayoutData layout;
            GrowRight(progressLayout, (1-v) * -progressLayout.size.X, out layout);
            progressMesh.Layout = layout;

            valueText.StringBuilder.Length = 0;
            valueText.StringBuilder.AppendNumber(value);
        }

        /// <summary>
        /// The background extends 8 units outside the given layout, and the fill sits 2 units
        /// inside it. The title and value share a strip inset 10 units horizontally, the title
        /// aligned left and the value right. The fill starts full and the number empty until Value
        /// is first set.
        /// </summary>
        public ProgressBarItem(LayoutData layoutData, string title, int maxValue)
        {
            this.maxValue = maxValue;

            LayoutData borderLayout;
            OutsideBorderLayout(layoutData, 8, out borderLayout);

            var background = new BorderedRectangle(TextureManager.Textures["HUD/ScoreBoardBG"], borderLayout, 11);

            addMesh(background);

            InsideBorderLayout(layoutData, 2, out progressLayout);
            progressMesh = new Sized2DRectangleMesh(progressLayout, TextureManager.Textures["HUD/YellowGradient"]);
            addMesh(progressMesh);

            LayoutData textLayout;

            const float textMargin = 10;
            InsideHorizontalBorderLayout(layoutData, textMargin, out textLayout);

            TextBoxMesh titleText = new TextBoxMesh(BitmapFontManager.Fonts["Standard"], new TextBoxDrawProperties(textLayout, HorizontalAlignment.Left, VerticalAlignment.Bottom), 40, false);
            titleText.Text = title;
            addMesh(titleText);

            valueText = new TextBoxMesh(BitmapFontManager.Fonts["Standard"], new TextBoxDrawProperties(textLayout, HorizontalAlignment.Right, VerticalAlignment.Bottom), 10, true);
            addMesh(valueText);
        }
    }
}
