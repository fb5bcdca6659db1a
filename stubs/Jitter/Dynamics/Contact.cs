// Stand-in for the Jitter physics library (written from the game's callers): contacts and their settings.
using System;
using System.Collections.Generic;
using Jitter.LinearMath;

namespace Jitter.Dynamics
{
    /// <summary>Surface coefficients of a body; a contact mixes the two bodies' values.</summary>
    public class Material
    {
        public float KineticFriction { get; set; } = 0.3f;
        public float Restitution { get; set; } = 0f;
        public float StaticFriction { get; set; } = 0.6f;
    }

    /// <summary>How contacts push bodies apart and mix the two materials.</summary>
    public class ContactSettings
    {
        public enum MaterialCoefficientMixingType
        {
            TakeMaximum,
            TakeMinimum,
            UseAverage,
        }

        /// <summary>Overlap (metres) left alone; only deeper overlap is pushed out.</summary>
        public float AllowedPenetration { get; set; } = 0.01f;

        /// <summary>Share of the extra overlap pushed out per step (push speed = factor * overlap / dt).</summary>
        public float BiasFactor { get; set; } = 0.25f;

        public MaterialCoefficientMixingType MaterialCoefficientMixing { get; set; }
            = MaterialCoefficientMixingType.UseAverage;

        internal float Mix(float a, float b)
        {
            switch (this.MaterialCoefficientMixing)
            {
                case MaterialCoefficientMixingType.TakeMaximum: return Math.Max(a, b);
                case MaterialCoefficientMixingType.TakeMinimum: return Math.Min(a, b);
                default: return (a + b) * 0.5f;
            }
        }
    }

    /// <summary>
    /// All contacts of one pair of bodies in the last step. Body1 is the body created first. A body
    /// lists the arbiters it is part of only while they have contacts, so ContactList is never
    /// empty there.
    /// </summary>
    public class Arbiter
    {
        internal Arbiter(RigidBody body1, RigidBody body2)
        {
            this.Body1 = body1;
            this.Body2 = body2;
        }

        public RigidBody Body1 { get; }

        public RigidBody Body2 { get; }

        public List<Contact> ContactList { get; } = new List<Contact>();
    }

    /// <summary>
    /// One touching point of two bodies, solved with impulses along the normal (non-negative,
    /// with restitution and a push-out bias) and along the sliding direction (Coulomb friction).
    /// </summary>
    public class Contact
    {
        internal readonly RigidBody Body1, Body2;
        internal readonly JVector Point;
        /// <summary>Unit normal from Body1 towards Body2.</summary>
        internal readonly JVector Normal;
        private JVector r1, r2, tangent;
        private float tangentImpulse, normalMass, tangentMass, targetSpeed, friction;

        internal Contact(RigidBody body1, RigidBody body2, JVector point, JVector normal, float penetration)
        {
            this.Body1 = body1;
            this.Body2 = body2;
            this.Point = point;
            this.Normal = normal;
            this.Penetration = penetration;
        }

        /// <summary>Overlap depth in metres when found: positive overlapping, 0 touching.</summary>
        public float Penetration { get; }

        /// <summary>Total normal impulse (N·s) the contact applied to each body in its step.</summary>
        public float AppliedNormalImpulse { get; private set; }

        private JVector RelativeVelocity()
        {
            JVector v1 = this.Body1.LinearVelocity + JVector.Cross(this.Body1.AngularVelocity, this.r1);
            JVector v2 = this.Body2.LinearVelocity + JVector.Cross(this.Body2.AngularVelocity, this.r2);
            return JVector.Subtract(v2, v1);
        }

        private float EffectiveMass(JVector direction)
        {
            float k = this.Body1.EffectiveInverseMass + this.Body2.EffectiveInverseMass;
            JVector c1 = JMatrix.Transform(JVector.Cross(this.r1, direction), this.Body1.EffectiveInverseInertia);
            JVector c2 = JMatrix.Transform(JVector.Cross(this.r2, direction), this.Body2.EffectiveInverseInertia);
            k += JVector.Dot(direction, JVector.Cross(c1, this.r1) + JVector.Cross(c2, this.r2));
            return k > 0 ? 1f / k : 0;
        }

        /// <summary>
        /// Fixes the solver values from the velocities before solving. A contact that closes
        /// slower than restingSpeed does not bounce.
        /// </summary>
        internal void Prepare(ContactSettings settings, float dt, float restingSpeed)
        {
            this.r1 = JVector.Subtract(this.Point, this.Body1.Position);
            this.r2 = JVector.Subtract(this.Point, this.Body2.Position);
            this.normalMass = this.EffectiveMass(this.Normal);
            this.AppliedNormalImpulse = 0;
            this.tangentImpulse = 0;

            JVector v = this.RelativeVelocity();
            float vn = JVector.Dot(v, this.Normal);
            float restitution = settings.Mix(this.Body1.Material.Restitution, this.Body2.Material.Restitution);
            float bounce = -vn > restingSpeed ? -vn * restitution : 0;
            float push = settings.BiasFactor / dt * Math.Max(0, this.Penetration - settings.AllowedPenetration);
            this.targetSpeed = Math.Max(bounce, push);

            // Sliding direction, cleared of the normal twice (float error leaves a trace of it).
            JVector slide = JVector.Subtract(v, this.Normal * vn);
            slide = JVector.Subtract(slide, this.Normal * JVector.Dot(slide, this.Normal));
            float slideSpeed = slide.Length();
            this.tangent = slideSpeed > 1e-3f ? slide * (1f / slideSpeed) : JVector.Zero;
            this.tangentMass = slideSpeed > 1e-3f ? this.EffectiveMass(this.tangent) : 0;
            this.friction = slideSpeed < 0.05f
                ? settings.Mix(this.Body1.Material.StaticFriction, this.Body2.Material.StaticFriction)
                : settings.Mix(this.Body1.Material.KineticFriction, this.Body2.Material.KineticFriction);
        }

        /// <summary>One solver pass: corrects the normal then the friction impulse.</summary>
        internal void Iterate()
        {
            float vn = JVector.Dot(this.RelativeVelocity(), this.Normal);
            float old = this.AppliedNormalImpulse;
            this.AppliedNormalImpulse = Math.Max(0, old + this.normalMass * (this.targetSpeed - vn));
            this.Apply(this.Normal * (this.AppliedNormalImpulse - old));

            if (this.tangentMass > 0)
            {
                float vt = JVector.Dot(this.RelativeVelocity(), this.tangent);
                float limit = this.friction * this.AppliedNormalImpulse;
                old = this.tangentImpulse;
                this.tangentImpulse = Math.Clamp(old - this.tangentMass * vt, -limit, limit);
                this.Apply(this.tangent * (this.tangentImpulse - old));
            }
        }

        /// <summary>Applies impulse to Body2 and its opposite to Body1.</summary>
        private void Apply(JVector impulse)
        {
            RigidBody b1 = this.Body1, b2 = this.Body2;
            b1.LinearVelocity = JVector.Subtract(b1.LinearVelocity, impulse * b1.EffectiveInverseMass);
            JVector turn1 = JMatrix.Transform(JVector.Cross(this.r1, impulse), b1.EffectiveInverseInertia);
            b1.AngularVelocity = JVector.Subtract(b1.AngularVelocity, turn1);
            b2.LinearVelocity = b2.LinearVelocity + impulse * b2.EffectiveInverseMass;
            JVector turn2 = JMatrix.Transform(JVector.Cross(this.r2, impulse), b2.EffectiveInverseInertia);
            b2.AngularVelocity = b2.AngularVelocity + turn2;
        }
    }
}
