// Stand-in for XNA's avatar facial expression.
namespace Microsoft.Xna.Framework.GamerServices
{
    public struct AvatarExpression
    {
        public AvatarEye LeftEye { get; set; }
        public AvatarEyebrow LeftEyebrow { get; set; }
        public AvatarMouth Mouth { get; set; }
        public AvatarEye RightEye { get; set; }
        public AvatarEyebrow RightEyebrow { get; set; }
    }
}
