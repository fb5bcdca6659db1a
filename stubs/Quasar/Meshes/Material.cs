// Stand-in for the engine's material: render settings and a list of float shader parameters,
// kept as set.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Material;

namespace Quasar.Meshes
{
    public class Material
    {
        private readonly List<float> floatParameters = new List<float>();

        public float AlphaTest { get; set; }

        public Vector4 DiffuseWithAlpha { get; set; } = Vector4.One;

        public Priority RenderPriority { get; set; }

        public void AddFloatParameter(float value)
        {
            floatParameters.Add(value);
        }

        public float GetFloatParameter(int index)
        {
            return floatParameters[index];
        }

        public void SetFloatParameter(int index, float value)
        {
            floatParameters[index] = value;
        }

        public void SetForcedAlpha(bool forced)
        {
        }
    }
}
