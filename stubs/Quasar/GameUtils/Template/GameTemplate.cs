// Stand-in for the engine's game template: the menus' shared look (fonts, colours, sounds) and the
// elements of the engine's controls; a game derives its own from it.
using Microsoft.Xna.Framework;
using Quasar.Audios;
using Quasar.Meshes.Text;

namespace Quasar.GameUtils.Template
{
    public abstract class GameTemplate : Quasar.GUI.GUITemplate
    {
        /// <summary>Left, top, right and bottom margins of the HUD rectangles.</summary>
        protected int[] HUDRectangleMargins = new int[4];

        /// <summary>Width and height of the HUD rectangles' pattern.</summary>
        protected int[] HUDRectanglePatternSize = new int[2];

        public static PooledAudio cancelAudio;
        public static PooledAudio interactionAudio;
        public static PooledAudio moveAudio;
        public static PooledAudio selectorAudio;

        /// <summary>The sound names a derived template plays on a press and on a selector change.</summary>
        protected string interactAudioName = "MenuSelect";
        protected string selectorAudioName = "MenuSelector";

        public static string standardFont = "Standard";
        public static string titleFont = "Title";

        public static Vector3 DialogTitleColor { get; set; }
        public static Vector3 DialogTitleColorDisabled { get; set; }

        public static Quasar.Audios.Audio InteractionAudio
        {
            get { return interactionAudio; }
        }

        public static Quasar.Audios.Audio LayoutCancelAudio
        {
            get { return cancelAudio; }
        }

        public static Quasar.Audios.Audio MoveAudio
        {
            get { return moveAudio; }
        }

        public static Quasar.Audios.Audio SelectorAudio
        {
            get { return selectorAudio; }
        }

        public static BitmapFont StandardFont
        {
            get { return BitmapFontManager.Fonts[standardFont]; }
        }

        public static Vector3 TitleColor
        {
            get { return Vector3.One; }
        }

        public static BitmapFont TitleFont
        {
            get { return BitmapFontManager.Fonts[titleFont]; }
        }
    }
}
