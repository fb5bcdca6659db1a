/*
 * Renders a crowd of billboard imposters whose picture sheet is drawn at runtime from eight
 * avatars. The constructor decides which imposter slots are filled, scaled by capacity. It gives
 * each kept slot a cell of a 3-column by 8-row sheet, with the row taken from one of the eight
 * avatars in turn and the column from its facing. DoUpdate polls the avatars each frame; once all
 * report loaded it calls createCrowdTexture once, gives the render target to the particle mesh as
 * its texture, disposes the avatars and shows the item. SetImposterDirection later rewrites only
 * the column of side-facing imposters, keeping the row already stored in each tile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Quasar;
using Quasar.Elements;
using Quasar.Elements.Cameras;
using Quasar.Global;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.Meshes;
using AvatarTennis.Logic.Definition;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.Render;
using Quasar.Render.Passes;

namespace AvatarTennis.Items.Game
{
    /// <summary>
    /// RenderItem to handle the rendering of the crowd.
    /// </summary>
    internal class CrowdItem : RenderItem
    {
        /// <summary>
        /// Chooses which sheet columns side-facing imposters use; front-facing imposters are never
        /// changed.
        /// </summary>
        public enum ImposterDirection
        {
            Standard,
            Swapped,
            AllFront,
        }

        /// <summary>
        /// Particle size in world units; each particle is also raised by half of it, so its lower
        /// edge sits at the definition's position.
        /// </summary>
        private const float ImposterHeight = 2f;
        private const int AvatarCount = 8;
        private const int FramesPerAvatar = 3;
        /// <summary>
        /// Edge of one square sheet cell in pixels, so the whole sheet is 384 by 1024.
        /// </summary>
        private const int FrameSize = 128;

        private ParticleMesh particleMesh;
        private RenderTarget2D renderTarget;
        /// <summary>
        /// Content names of optional custom animations; a null name is simply left out of the
        /// random pick.
        /// </summary>
        private string mainAnimation;
        private string altAnimation;

        /// <summary>
        /// Avatars whose loading is awaited; emptying this list after the sheet is drawn also stops
        /// DoUpdate from drawing it again.
        /// </summary>
        private List<Avatar> avatarLoadingList;
        /// <summary>
        /// Holds only the imposters kept by the constructor, in particle order, so entry i
        /// describes particle i.
        /// </summary>
        private List<ImposterDefinition> imposterList;
        private ImposterDirection imposterDirection;
        private StadiumDefinition stadium;

        public void SetImposterDirection(ImposterDirection value)
        {
            // The field starts as Standard, the enum default, which matches the tiles the
            // constructor wrote, so a first Standard call does nothing.
            if (value == imposterDirection)
            {
                return;
            }

            imposterDirection = value;
            for (int i = 0; i < imposterList.Count; i ++)
            {
                // Column 1 is the front view; under AllFront side-facing imposters keep this
                // value.
                int targetDirection = 1;
                if (imposterList[i].Direction == GameMath.Direction.Left || imposterList[i].Direction == GameMath.Direction.Right)
                {
                    switch(value)
                    {
                        case ImposterDirection.Standard:
                            targetDirection = imposterList[i].Direction == GameMath.Direction.Left ? 0 : 2;
                            break;
                        case ImposterDirection.Swapped:
                            targetDirection = imposterList[i].Direction == GameMath.Direction.Left ? 2 : 0;
                            break;
                    }

                    // Keeps the row, which is the avatar, and replaces only the column. Example:
                    // tile 14 is row 4, column 2; a Right imposter under Swapped becomes 4 * 3 + 0
                    // = 12.
                    int baseTile = particleMesh.ParticleData[i].Tile / 3;
                    particleMesh.ParticleData[i].Tile = baseTile * 3 + targetDirection;
                }
            }
        }

        private void createCrowdTexture()
        {
            // A separate scene with one light, one camera and one item, used only to draw the
            // avatars into the sheet.
            Scene crowdScene = new Scene();

            Light light = new Light(stadium.LightDiffuse);
            light.Range = 20.0f;
            light.Falloff = 1.0f;

            crowdScene.AmbientLight = stadium.Ambient;

            RenderItem item = new RenderItem();
            crowdScene.Add(item);

            LookAtCamera cam = new LookAtCamera();
            cam.SetViewportSize(1.0f);
            crowdScene.Camera = cam;

            crowdScene.addLight(light);
            crowdScene.Add(light);
            crowdScene.Add(cam);

            List<CustomAvatarAnimation> avatarAnimations = new List<CustomAvatarAnimation>(2);
            if(mainAnimation != null)
            {
                avatarAnimations.Add(Engine.ContentManager.Load<CustomAvatarAnimation>(mainAnimation));
            }

            if(altAnimation != null)
            {
                avatarAnimations.Add(Engine.ContentManager.Load<CustomAvatarAnimation>(altAnimation));
            }

            lock(Engine.Instance.RenderLock)
            {
                if(renderTarget == null)
                {
                    // The target is created on the first call and kept; Dispose releases it.
                    renderTarget = AntialiasRenderPass.CreatePreserveContentsRenderTarget(Color.Transparent, new Int2(FrameSize * FramesPerAvatar, FrameSize * AvatarCount), 8);
                }

                RenderPass2D renderPass = new RenderPass2D();
                renderPass.SetRenderTarget(renderTarget);
                renderPass.MustClearDepth = true;
                // Colour is not cleared, so each viewport pass adds its cell without erasing cells
                // already drawn; only depth is cleared.
                renderPass.MustClearColor = false;

                SceneRenderData renderData = new SceneRenderData(crowdScene);
                renderPass.addSource(renderData);

                for (int avatarIndex = 0; avatarIndex < AvatarCount; avatarIndex ++)
                {
                    Avatar avatar = avatarLoadingList[avatarIndex];

                    avatar.Ambient = Vector3.One;
                    avatar.Diffuse = Vector3.One;
                    // Height is floored at 1.5 and the camera is placed relative to it. Example:
                    // height 1.8 puts the camera 0.36 up and 2.52 back.
                    float avatarHeight = Math.Max(avatar.Description.Height, 1.5f);
                    cam.Transform.Translation = new Vector3(0f, avatarHeight * 0.2f, 1.4f * avatarHeight);
                    cam.Target = new Vector3(0.0f, -avatarHeight * 0.1f, 0.0f);

                    light.Transform.Translation = stadium.LightPosition;
                    light.UpdateRotationFromTranslation();

                    item.clearMeshes();
                    item.addMesh(avatar);

                    // Picks one loaded custom animation at random; with none loaded the index is
                    // -1 and the else branch starts the Stand5 preset.
                    int animationIndex = avatarAnimations.Count > 0 ? GameMath.Random.Next(avatarAnimations.Count) : -1;
                    if (avatarAnimations.Count > 0 && animationIndex < avatarAnimations.Count)
                    {
                        avatar.StartAnimation(avatarAnimations[animationIndex], false, 0f, false);
                    }
                    else
                    {
                        if (animationIndex == 0)
                        {
                            avatar.StartAnimation(AvatarAnimationPreset.Stand1, false, 0.25f, false);
                        }
                        else
                        {
                            avatar.StartAnimation(AvatarAnimationPreset.Stand5, false, 0.25f, false);
                        }
                    }
                    avatar.Update();

                    // Runs one extra pass at i = -1, which targets column 0 with the item moved to
                    // (666, 666, 666), before the three real frames.
                    for (int i = -1; i < FramesPerAvatar; i ++)
                    {
                        int frame = Math.Max(i, 0);

                        // Each pass draws into one cell at column frame and row avatarIndex.
                        // Example: avatar 2, frame 1 covers pixels x 128-255 and y 256-383.
                        renderData.Viewport = new Viewport(frame * FrameSize, avatarIndex * FrameSize, FrameSize, FrameSize);
                        item.Transform.Translation = new Vector3(0f, avatarHeight * -0.55f, 0f);
                        // Standard head position
                        if (i < 0)
                        {
                            item.Transform.Translation = new Vector3(666f);
                        }

                        // Turns the avatar 135, 180 and 225 degrees for frames 0, 1 and 2, filling
                        // the columns that tiles use for Left, front and Right.
                        item.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.Up, (MathHelper.Pi * 0.75f) + (MathHelper.PiOver4 * frame));
                        crowdScene.Update();
                        renderPass.Render();
                    }
                }
            }
        }

        public CrowdItem(StadiumDefinition stadium, List<ImposterDefinition> imposterList, float capacity, string mainAnimation, string altAnimation)
        {
            this.stadium = stadium;
            this.imposterList = new List<ImposterDefinition>();
            // Clamps capacity to 0..1; it is the chance that each imposter slot is kept.
            capacity = GameMath.Saturate(capacity);
            this.mainAnimation = mainAnimation;
            this.altAnimation = altAnimation;
            Visible = false; // Until the images are loaded

            avatarLoadingList = new List<Avatar>(AvatarCount);
            for (int i = 0; i < AvatarCount; i ++)
            {
                avatarLoadingList.Add(new Avatar());
            }

            // Sized for every input slot, but only the kept ones are shown, through ParticleNumber
            // below.
            particleMesh = new ParticleMesh(TextureManager.Textures["blobShadow"], imposterList.Count);
            particleMesh.Shader = ShaderManager.Shaders["Crowd"];
            particleMesh.FirstMaterial.RenderPriority = Quasar.Material.Priority.AlphaTest + 2;
            particleMesh.FirstMaterial.AlphaTest = 0.5f;
            // Three facing columns by eight avatar rows, matching the sheet layout.
            particleMesh.TileCols = FramesPerAvatar;
            particleMesh.TileRows = AvatarCount;
            addMesh(particleMesh);

            int currentAvatar = 0;
            for (var i = 0; i < imposterList.Count; i ++)
            {
                // Skips a slot when the random draw exceeds capacity, so capacity 0.25 keeps about
                // a quarter of the slots; kept slots are packed into consecutive particles.
                if(GameMath.Random.NextFloat() > capacity)
                {
                    continue;
                }
                ImposterDefinition definition = imposterList[i];
                var particleIndex = this.imposterList.Count;
                particleMesh.ParticleData[particleIndex].Position = definition.Position + new Vector3(0.0f, ImposterHeight / 2f, 0.0f);
                int directionIndex = 0;
                switch (definition.Direction)
                {
                    case GameMath.Direction.Left:
                        directionIndex = 0; // Left
                        break;
                    case GameMath.Direction.Right:
                        directionIndex = 2; // Right
                        break;
                    case GameMath.Direction.Front:
                    default:
                        directionIndex = 1; // Forward
                        break;
                }
                particleMesh.ParticleData[particleIndex].Size = ImposterHeight;
                particleMesh.ParticleData[particleIndex].Color = Vector3.One;
                particleMesh.ParticleData[particleIndex].Alpha = 1f;
                // Example: the fifth kept imposter facing Right uses avatar 4 and tile 4 * 3 + 2 =
                // 14; the avatar counter wraps back to 0 after the eighth.
                particleMesh.ParticleData[particleIndex].Tile = currentAvatar++ * 3 + directionIndex;
                if(currentAvatar >= AvatarCount)
                {
                    currentAvatar = 0;
                }
                this.imposterList.Add(definition);
            }

            particleMesh.ParticleNumber = this.imposterList.Count;
        }

        protected override void DoUpdate()
        {
            // The sheet is drawn on the first update in which all eight avatars report loaded;
            // until then the item stays hidden.
            if (avatarLoadingList.Count > 0)
            {
                bool areLoaded = true;
                foreach (Avatar avatar in avatarLoadingList)
                {
                    areLoaded &= avatar.IsLoaded;
                }
                if(areLoaded)
                {
                    createCrowdTexture();

                    particleMesh.Texture = renderTarget;

                    foreach (Avatar avatar in avatarLoadingList)
                    {
                        avatar.Dispose();
                    }
                    avatarLoadingList.Clear();
                    Visible = true;
                }
            }
            base.DoUpdate();
        }

        public override void Dispose()
        {
            // Avatars still loading are released too.
            foreach (Avatar avatar in avatarLoadingList)
            {
                avatar.Dispose();
            }
            avatarLoadingList.Clear();
            // The target is still null when the item is disposed before its avatars finished
            // loading.
            if(renderTarget != null)
            {
                renderTarget.Dispose();
                renderTarget = null;
            }
            base.Dispose();
        }
    }
}
