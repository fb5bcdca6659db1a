// Stand-in for the engine's light: colours and range kept as set; its rotation can be turned to
// shine from its position towards the origin.
using Microsoft.Xna.Framework;

namespace Quasar.Elements
{
    public class Light : Quasar.Element
    {
        public Light()
            : this(Vector3.One)
        {
        }

        public Light(Vector3 diffuse)
        {
            Diffuse = diffuse;
        }

        public Vector3 Diffuse { get; set; }

        public float Falloff { get; set; }

        public float Range { get; set; }

        public Vector3 Specular { get; set; }

        /// <summary>Points the light's forward axis from its translation at the origin.</summary>
        public void UpdateRotationFromTranslation()
        {
            Vector3 position = Transform.Translation;
            if (position == Vector3.Zero)
            {
                return;
            }

            Vector3 forward = Vector3.Normalize(-position);
            Vector3 up = Vector3.Cross(forward, Vector3.Up) == Vector3.Zero ? Vector3.Forward : Vector3.Up;
            Transform.Rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateWorld(Vector3.Zero, forward, up));
        }
    }
}
