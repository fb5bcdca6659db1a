// Stand-in for the engine's image list: a row of pictures with names; left/right (or up/down)
// move the focus round the list, A picks the focused entry and B is the list's cancel.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;
using Quasar.Global;
using Quasar.Input;
using Quasar.Language;

namespace Quasar.GameUtils.Template.Controls
{
    public class ImageListSelector : Quasar.GUI.InteractiveControl
    {
        private readonly List<ImageListSelector.ImageData> data;
        private int currentIndex;

        public ImageListSelector(Layout layout, List<ImageListSelector.ImageData> data)
            : base(layout)
        {
            this.data = data;
            Size = new Vector2(Engine.GUIWidth * 0.8f, Engine.GUIHeight * 0.3f);
        }

        public int CurrentIndex
        {
            get { return currentIndex; }
            set { currentIndex = Math.Max(0, Math.Min(data.Count - 1, value)); }
        }

        public event Action OnCancel;

        /// <summary>An entry was picked: who picked it and its index (after the entry's own action).</summary>
        public event Action<PlayerIndex, int> OnSelect;

        /// <summary>Entry names are text keys or texts; they show translated.</summary>
        internal override string FocusText
        {
            get { return data.Count > 0 ? LanguageExtender.Translate(data[currentIndex].Text) : null; }
        }

        public override void Update()
        {
            if (data.Count == 0)
                return;

            if (InputManager.MenuLeftRepeat() || InputManager.MenuUpRepeat())
                currentIndex = (currentIndex + data.Count - 1) % data.Count;
            if (InputManager.MenuRightRepeat() || InputManager.MenuDownRepeat())
                currentIndex = (currentIndex + 1) % data.Count;

            PlayerIndex who;
            if (InputManager.MenuInteract(out who))
            {
                int index = currentIndex;
                if (data[index].OnSelect != null)
                    data[index].OnSelect(who);
                if (OnSelect != null)
                    OnSelect(who, index);
            }
        }

        internal override bool TakeCancel(PlayerIndex who)
        {
            if (OnCancel == null)
                return false;

            OnCancel();
            return true;
        }

        public class ImageData
        {
            public ImageData(string image, string text)
                : this(image, text, Vector3.One, null)
            {
            }

            public ImageData(string image, string text, Vector3 color)
                : this(image, text, color, null)
            {
            }

            public ImageData(string image, string text, Action<PlayerIndex> onSelect)
                : this(image, text, Vector3.One, onSelect)
            {
            }

            /// <summary>The picture's texture name, the entry's name, its tint and its own action.</summary>
            public ImageData(string image, string text, Vector3 color, Action<PlayerIndex> onSelect)
            {
                Image = image;
                Text = text;
                Color = color;
                OnSelect = onSelect;
            }

            internal string Image { get; private set; }
            internal string Text { get; private set; }
            internal Vector3 Color { get; private set; }
            internal Action<PlayerIndex> OnSelect { get; private set; }
        }
    }
}
