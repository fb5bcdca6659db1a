/*
 * Deserializes a custom avatar animation from XNA content into a CustomAvatarAnimation. The stream
 * is read strictly in this order: frame count, bone keyframe count, per-bone key blocks for a
 * fixed 71-bone skeleton, one facial expression per frame, then optional named triggers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using Quasar.Meshes.SkinnedBodies;


namespace Quasar.GameUtils.XBLIG.Avatar
{
    public class CustomAvatarAnimationReader : ContentTypeReader<CustomAvatarAnimation>
    {
        public const int BoneCount = 71;
        protected override CustomAvatarAnimation Read(ContentReader input, CustomAvatarAnimation existingInstance)
        {
            int frameCount = input.ReadInt32();

            // One entry per bone; if boneKeyframeCount is zero or negative, every entry stays null
            // and no bone data is read.
            AvatarFrame[] frames = new AvatarFrame[BoneCount];

            int boneKeyframeCount = input.ReadInt32();

            if (boneKeyframeCount > 0)
            {
                for (int boneIndex = 0; boneIndex < frames.Length; ++boneIndex)
                {
                    // Each bone stores its own key count, so bones may supply fewer keys than
                    // there are frames.
                    int numKeys = input.ReadInt32();

                    frames[boneIndex] = new AvatarFrame();
                    frames[boneIndex].translation = new Vector3[frameCount];
                    frames[boneIndex].rotation = new Quaternion[frameCount];

                    for (int i = 0; i < frameCount; i++)
                    {
                        if (i < numKeys)
                        {
                            frames[boneIndex].translation[i] = input.ReadVector3();
                            frames[boneIndex].rotation[i] = input.ReadQuaternion();
                        }
                        else
                        {
                            // Frames past the last key repeat the previous pose, so the bone holds
                            // still. For example, with frameCount 10 and numKeys 3, frames 3 to 9
                            // copy frame 2. With numKeys 0, the bone gets identity rotation and
                            // zero translation.
                            frames[boneIndex].rotation[i] = i > 0 ? frames[boneIndex].rotation[i - 1] : Quaternion.Identity;
                            frames[boneIndex].translation[i] = i > 0 ? frames[boneIndex].translation[i - 1] : Vector3.Zero;
                        }
                    }
                }
            }

            // Expressions are read even when bone data was skipped: five bytes per frame.
            AvatarExpression[] expressions = new AvatarExpression[frameCount];

            for (int i = 0; i < frameCount; i++)
            {
                AvatarExpression expression = new AvatarExpression();
                expression.LeftEye = (AvatarEye)input.ReadByte();
                expression.RightEye = (AvatarEye)input.ReadByte();
                expression.LeftEyebrow = (AvatarEyebrow)input.ReadByte();
                expression.RightEyebrow = (AvatarEyebrow)input.ReadByte();
                expression.Mouth = (AvatarMouth)input.ReadByte();
                expressions[i] = expression;
            }

            // The count is a single byte (0 to 255); with zero, triggers stays null.
            int numberOfTriggers = input.ReadByte();

            AnimationClip.Trigger[] triggers = null;

            if (numberOfTriggers > 0)
            {
                triggers = new AnimationClip.Trigger[numberOfTriggers];

                for (int i = 0; i < numberOfTriggers; i++)
                {
                    string name = input.ReadString();
                    int direction = input.ReadByte();
                    float time = input.ReadSingle();
                    // The stream stores direction before time, but the constructor takes time
                    // first.
                    triggers[i] = new AnimationClip.Trigger(name, time, direction);
                }
            }

            return new CustomAvatarAnimation(frames, frameCount, expressions, triggers);
        }
    }
}
