/*
 * Holds the data for a details panel: an image name, a border flag and a list of lines, each a
 * title with an optional value. CreateElement hands this data to a DetailsControlItem, which draws
 * it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.Elements;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Render.Passes;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.XBLIG.Avatar;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Xml;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Items.Game;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Logic.Definition;

namespace AvatarTennis.Template.Controls
{
    public class DetailsControl : Quasar.GUI.Control , Quasar.GUI.IAutoTemplate
    {
        public const string Type = "DetailsControl";

        /// <summary>
        /// Parallel lists: AddLine appends to both, so index i in each list belongs to the same
        /// line.
        /// </summary>
        List<string> titleList;
        List<string> valueList;

        public override string ControlType
        {
            get { return Type; }
        }

        private string imageName = "GUI/StadiumIcons/TraditionalCourt";
        public string ImageName
        {
            get { return imageName; }
        }

        public bool ImageHasBorder = true;

        public DetailsControl(Quasar.GUI.Layout layout, string imageName) : base(layout)
        {
            // Takes the full GUI width and half the GUI height.
            Size = new Vector2(Engine.GUIWidth, Engine.GUIHeight * 0.5f);
            this.imageName = imageName;

            titleList = new List<string>();
            valueList = new List<string>();
        }

        /// <summary>
        /// A title-only line stores a null value, and the item then creates no value text for it.
        /// </summary>
        public void AddLine(string title)
        {
            AddLine(title, null);
        }

        public void AddLine(string title, string value)
        {
            titleList.Add(title);
            valueList.Add(value);
        }

        public int LineCount
        {
            get { return titleList.Count; }
        }

        /// <summary>
        /// An index out of range gives an empty string instead of throwing, and GetLineValue does
        /// the same.
        /// </summary>
        public string GetLineTitle(int index)
        {
            if (index >= 0 && index < titleList.Count)
            {
                return titleList[index];
            }
            return string.Empty;
        }

        public string GetLineValue(int index)
        {
            if (index >= 0 && index < valueList.Count)
            {
                return valueList[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Each call builds a new item that keeps a reference to this control and reads its lines
        /// while it is being built.
        /// </summary>
        public Element CreateElement()
        {
            return new DetailsControlItem(this);
        }
    }
}
