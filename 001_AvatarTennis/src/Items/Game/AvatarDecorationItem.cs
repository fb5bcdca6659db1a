/*
 * Shows a decorative avatar as a render item, with an optional blob shadow under it, playing an
 * idle animation from a content asset or from one of three presets chosen at random. The shadow
 * plane is added first and the avatar mesh second; both are then scaled together through the item
 * transform. Each update advances the avatar before the base update runs, and Dispose releases the
 * avatar at most once before the base disposal.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.Global;
using Quasar.GameUtils.XBLIG.Avatar;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Meshes;
using Quasar.Textures;
using Quasar.Shaders;

namespace AvatarTennis.Items.Game
{
    class AvatarDecorationItem : RenderItem
    {
        Avatar avatar;

        CustomAvatarAnimation idleAnim;

        public AvatarDecorationItem(AvatarDescription avatarDescription, string animation, bool hasShadow)
        {
            // The shadow is a 1.2 by 1.2 square laid flat in the XZ plane, drawn with the multiply
            // shader at a forced alpha of 0.55.
            if (hasShadow)
            {
                var planeMesh = new Sized2DRectangleMesh(
                    new Vector2(1.2f), TextureManager.Textures["blobShadow"]);
                planeMesh.UseXZCoords = true;
                planeMesh.Shader = Quasar.Shaders.ShaderManager.Shaders["SimpleMultiply"];
                planeMesh.FirstMaterial.SetForcedAlpha(true);
                planeMesh.Alpha = 0.55f;

                addMesh(planeMesh);
            }

            // A null description builds an Avatar from its parameterless constructor instead of
            // from a description.
            if (avatarDescription == null)
            {
                avatar = new Avatar();
            }
            else
            {
                avatar = new Avatar(avatarDescription);
            }

            addMesh(avatar);

            avatar.Ambient = Vector3.One;
            avatar.Diffuse = Vector3.One;

            if (animation != null)
            {
                idleAnim = Engine.ContentManager.Load<CustomAvatarAnimation>(animation);
                // The random float is passed as the start position, so several decorations loaded
                // with the same animation do not move in step.
                avatar.StartAnimation(idleAnim, false, GameMath.Random.NextFloat(), false);
            }
            else
            {
                // Next(3) yields 0, 1 or 2; 0 falls to the default case, so each of the three
                // presets has the same chance.
                int presetIndex = GameMath.Random.Next(3);
                AvatarAnimationPreset presetAnim;
                switch (presetIndex)
                {
                    case 1: presetAnim = AvatarAnimationPreset.MaleIdleLookAround; break;
                    case 2: presetAnim = AvatarAnimationPreset.Stand6; break;
                    default: presetAnim = AvatarAnimationPreset.Stand3; break;
                }
                avatar.StartAnimation(presetAnim, true, GameMath.Random.NextFloat(), false);
            }

            // The scale applies to the whole item, so the 1.2 shadow square is drawn 1.44 units
            // wide.
            Transform.Scale = new Vector3(1.2f);
        }

        protected override void DoUpdate()
        {
            avatar.Update();

            base.DoUpdate();
        }

        public override void Dispose()
        {
            if (avatar != null)
            {
                avatar.Dispose();
                avatar = null;
            }

            base.Dispose();
        }
    }
}
