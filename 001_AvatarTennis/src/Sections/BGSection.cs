using AvatarTennis.Scenes;
using Quasar.GameUtils.Sections;

namespace AvatarFarmOnline.Sections
{
    /// <summary>
    /// Extra section that keeps the background scene running behind the menus. The game adds it
    /// back after each section load, except for the sections that draw their own stage.
    /// </summary>
    public class BGSection : GameSection
    {
        private static BGSection instance;

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public static BGSection Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BGSection();
                }

                return instance;
            }
        }

        private BGSection()
            : base(-1)
        {
        }

        protected override void initScenes()
        {
            AddScene(BGScene.Instance);
        }
    }
}
