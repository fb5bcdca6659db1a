// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    public class ImageListSelector : Quasar.GUI.InteractiveControl
    {
        public ImageListSelector(Layout layout, List<ImageListSelector.ImageData> data) : base(layout) { throw new NotImplementedException(); }
        public int CurrentIndex { get; set; }
        public event Action OnCancel;
        public event Action<PlayerIndex, int> OnSelect;

        public class ImageData
        {
            public ImageData(string image, string text) { throw new NotImplementedException(); }
            public ImageData(string image, string text, Vector3 color) { throw new NotImplementedException(); }
            public ImageData(string image, string text, Action<PlayerIndex> onSelect) { throw new NotImplementedException(); }
            public ImageData(string image, string text, Vector3 color, Action<PlayerIndex> onSelect) { throw new NotImplementedException(); }
        }
    }
}
