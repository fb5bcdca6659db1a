/*
 * Builds a one-scene debug view of an avatar looping the Idle animation with a racket model
 * attached, lit by a single light and seen through an orbit camera.
 */
using Quasar;
using Quasar.Elements;
using Quasar.Elements.Cameras;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.Global;
using Quasar.Xml;
using Microsoft.Xna.Framework;
using Quasar.Input;
using Microsoft.Xna.Framework.Input;

namespace AvatarTennis.Sections
{
    class AvatarDebugSection : GameSection
    {
        RenderItem item;
        Element racket;
        Avatar avatar;
        CustomAvatarAnimation avatarAnimation;
        int careerPlayerIndex;
        public AvatarDebugSection()
            : base(ExtendedGameState.DebugAvatar)
        {
            // Input indices are cleared as soon as the section is constructed, before any scene
            // exists.
            InputManager.ClearIndices();
        }

        protected override void initScenes()
        {
            Scene scene = new Scene();
            var cameraTransform = new Transform();
            // The orbit camera's transform is raised 0.5 on Y.
            cameraTransform.Translation = new Vector3(0f, 0.5f, 0f);
            scene.Camera = new BasicOrbitCamera(cameraTransform);
            scene.Add(scene.Camera);
            Light light = new Light(Vector3.One);
            light.Transform.Translation = new Vector3(0f, 5f, -10f);
            // The light sits at (0, 5, -10) and takes its rotation from that position.
            light.UpdateRotationFromTranslation();
            scene.addLight(light);
            avatar = new Avatar();
            avatarAnimation = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Idle");
            avatar.StartAnimation(avatarAnimation, true, false);

            item = new RenderItem(avatar);
            item.addBehavior(new AvatarBehavior(avatar));
            racket = ModelLoader.LoadModelDefinition("/Models/Rackets/Models", "Standard");
            // The racket is added as a child of the avatar's render item rather than directly to
            // the scene.
            item.addChild(racket);
            scene.Add(item);
            base.AddScene(scene, true);
        }
    }
}
