// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Audios;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Elements;
using Quasar.Meshes.Text;

namespace Quasar.GameUtils.Template
{
    public abstract class GameTemplate : Quasar.GUI.GUITemplate
    {
        protected int[] HUDRectangleMargins;
        protected int[] HUDRectanglePatternSize;
        public static PooledAudio cancelAudio;
        protected string interactAudioName;
        public static PooledAudio interactionAudio;
        public static PooledAudio moveAudio;
        public static PooledAudio selectorAudio;
        protected string selectorAudioName;
        public static string standardFont;
        public static string titleFont;
        public static Vector3 DialogTitleColor { get; set; }
        public static Vector3 DialogTitleColorDisabled { get; set; }
        public static Quasar.Audios.Audio InteractionAudio { get; }
        public static Quasar.Audios.Audio LayoutCancelAudio { get; }
        public static Quasar.Audios.Audio MoveAudio { get; }
        public static Quasar.Audios.Audio SelectorAudio { get; }
        public static BitmapFont StandardFont { get; }
        public static Vector3 TitleColor { get; }
        public static BitmapFont TitleFont { get; }
        public virtual Element CreateControl(Control control) { throw new NotImplementedException(); }
        protected virtual void CreateElement(Layout layout, LayoutElement element) { throw new NotImplementedException(); }
        public virtual GroupControlElement CreateGroupControl(GroupControl control, Group group) { throw new NotImplementedException(); }
    }
}
