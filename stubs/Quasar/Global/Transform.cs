// Stand-in for the engine's transform: translation, rotation and scale, as matrices too.
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public class Transform
    {
        public Quaternion Rotation { get; set; } = Quaternion.Identity;

        public Vector3 Scale { get; set; } = Vector3.One;

        public Vector3 Translation { get; set; }

        /// <summary>The transform this one is relative to; none for a root element.</summary>
        internal Transform Parent { get; set; }

        /// <summary>Scale, then rotation, then translation. Setting it splits it back into the three.</summary>
        public Matrix Matrix
        {
            get
            {
                return Matrix.CreateScale(Scale) * Matrix.CreateFromQuaternion(Rotation) * Matrix.CreateTranslation(Translation);
            }
            set
            {
                Vector3 scale;
                Quaternion rotation;
                Vector3 translation;
                value.Decompose(out scale, out rotation, out translation);
                Scale = scale;
                Rotation = rotation;
                Translation = translation;
            }
        }

        public Matrix WorldMatrix
        {
            get { return Parent == null ? Matrix : Matrix * Parent.WorldMatrix; }
        }

        public Vector3 WorldTranslation
        {
            get { return WorldMatrix.Translation; }
        }

        /// <summary>
        /// Reads the optional attributes position="x,y,z", rotation="yaw,pitch,roll" (degrees) and
        /// scale="x,y,z"; what is missing stays as it is.
        /// </summary>
        public void FromXml(XElement element)
        {
            Translation = element.ParseVector3Attribute("position", Translation);
            Scale = element.ParseVector3Attribute("scale", Scale);
            if (element.HasAttribute("rotation"))
            {
                Vector3 degrees = element.ParseVector3Attribute("rotation", Vector3.Zero);
                Rotation = Quaternion.CreateFromYawPitchRoll(MathHelper.ToRadians(degrees.X),
                    MathHelper.ToRadians(degrees.Y), MathHelper.ToRadians(degrees.Z));
            }
        }
    }
}
