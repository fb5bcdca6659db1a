// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    public class PressAToStart : Quasar.GUI.Control
    {
        public PressAToStart(Layout layout) : base(layout) { throw new NotImplementedException(); }
        public bool CheckStorage { get; set; }
        public bool MandatoryStorage { get; set; }
        public bool NeedsSignIn { get; set; }
        public bool Visible { get; set; }
        public event Action<PlayerIndex> OnSelected;
    }
}
