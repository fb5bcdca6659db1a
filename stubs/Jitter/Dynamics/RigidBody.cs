// Stand-in for the Jitter physics library (written from the game's callers): the rigid body.
using System;
using System.Collections.Generic;
using System.Threading;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.LinearMath;

namespace Jitter.Dynamics
{
    /// <summary>
    /// A body with a shape, a pose, velocities and mass. A new body has mass 1 and the inertia of
    /// its shape for that mass, feels gravity and is not static. A world calls PreStep, moves the
    /// body, then calls Update and PostStep, once per step.
    /// </summary>
    public class RigidBody : IBroadphaseEntity
    {
        [Flags]
        public enum DampingType
        {
            None = 0,
            Angular = 1,
            Linear = 2,
        }

        /// <summary>Share of the damped velocities lost per second.</summary>
        private const float DampingRate = 0.1f;

        private static int lastId;

        internal readonly int Id = Interlocked.Increment(ref lastId);
        internal readonly Shape Shape;
        internal World World;
        internal List<Arbiter> Arbiters = new List<Arbiter>();
        internal JVector BoundsMin, BoundsMax;

        private JVector position, force;
        private JMatrix orientation = JMatrix.Identity;
        private JMatrix inverseInertia, inverseInertiaWorld;
        private float mass = 1f, inverseMass = 1f;
        private bool isStatic;

        public RigidBody(Shape shape)
        {
            this.Shape = shape;
            this.inverseInertia = JMatrix.Inverse(shape.UnitInertia);
            this.AffectedByGravity = true;
            this.AllowDeactivation = true;
            this.Damping = DampingType.Angular | DampingType.Linear;
            this.Refresh();
        }

        public bool AffectedByGravity { get; set; }

        /// <summary>Kept for callers; bodies here never go to sleep.</summary>
        public bool AllowDeactivation { get; set; }

        /// <summary>Kept for callers; every moving sphere is swept, so it never passes through.</summary>
        public bool EnableSpeculativeContacts { get; set; }

        public DampingType Damping { get; set; }

        public JVector AngularVelocity { get; set; }

        public JVector LinearVelocity { get; set; }

        /// <summary>A static body never moves and has infinite mass in contacts.</summary>
        public bool IsStatic
        {
            get { return this.isStatic; }
            set
            {
                this.isStatic = value;
                if (value)
                {
                    this.LinearVelocity = JVector.Zero;
                    this.AngularVelocity = JVector.Zero;
                }
            }
        }

        /// <summary>Setting the mass scales the inertia with it.</summary>
        public float Mass
        {
            get { return this.mass; }
            set
            {
                if (value <= 0) throw new ArgumentException("Mass must be positive.", "value");
                if (!float.IsInfinity(this.mass))
                {
                    this.inverseInertia = JMatrix.Scale(this.inverseInertia, this.mass / value);
                }

                this.mass = value;
                this.inverseMass = 1f / value;
                this.Refresh();
            }
        }

        public Material Material { get; } = new Material();

        public JMatrix Orientation
        {
            get { return this.orientation; }
            set
            {
                this.orientation = value;
                this.Refresh();
            }
        }

        public JVector Position
        {
            get { return this.position; }
            set
            {
                this.position = value;
                this.Refresh();
            }
        }

        public object Tag { get; set; }

        /// <summary>The arbiters of the last step that have contacts with this body.</summary>
        protected IEnumerable<Arbiter> _Arbiters
        {
            get { return this.Arbiters; }
        }

        internal float EffectiveInverseMass
        {
            get { return this.isStatic ? 0 : this.inverseMass; }
        }

        internal JMatrix EffectiveInverseInertia
        {
            get { return this.isStatic ? JMatrix.Zero : this.inverseInertiaWorld; }
        }

        /// <summary>Adds a force (newtons) through the centre of mass for the next step.</summary>
        public void AddForce(JVector force)
        {
            this.force = this.force + force;
        }

        /// <summary>
        /// With setAsInverseValues the values are the inverse inertia and the inverse mass (a zero
        /// inverse inertia means contacts never turn the body); otherwise the inertia and the mass.
        /// </summary>
        public void SetMassProperties(JMatrix inertia, float mass, bool setAsInverseValues)
        {
            if (setAsInverseValues)
            {
                this.inverseInertia = inertia;
                this.inverseMass = mass;
                this.mass = mass > 0 ? 1f / mass : float.PositiveInfinity;
            }
            else
            {
                this.inverseInertia = JMatrix.Inverse(inertia);
                this.mass = mass;
                this.inverseMass = mass > 0 ? 1f / mass : 0;
            }

            this.Refresh();
        }

        /// <summary>Called at the start of each step, before forces and gravity are applied.</summary>
        public virtual void PreStep(float timestep)
        {
        }

        /// <summary>Called at the end of each step; the body's arbiters hold that step's contacts.</summary>
        public virtual void PostStep(float timestep)
        {
        }

        /// <summary>Refreshes the world inertia and the bounds after the body moved.</summary>
        public virtual void Update()
        {
            this.Refresh();
        }

        private void Refresh()
        {
            JMatrix o = this.orientation;
            this.inverseInertiaWorld = JMatrix.Multiply(JMatrix.Multiply(JMatrix.Transpose(o), this.inverseInertia), o);
            this.Shape.GetWorldBounds(this.position, o, out this.BoundsMin, out this.BoundsMax);
        }

        /// <summary>Forces, gravity and damping into the velocities; forces are then cleared.</summary>
        internal void IntegrateVelocity(JVector gravity, float dt)
        {
            if (!this.isStatic)
            {
                JVector v = this.LinearVelocity + this.force * (this.inverseMass * dt);
                if (this.AffectedByGravity) v = v + gravity * dt;
                float keep = Math.Max(0, 1f - DampingRate * dt);
                if ((this.Damping & DampingType.Linear) != 0) v = v * keep;
                if ((this.Damping & DampingType.Angular) != 0) this.AngularVelocity = this.AngularVelocity * keep;
                this.LinearVelocity = v;
            }

            this.force = JVector.Zero;
        }

        /// <summary>Bounds grown by twice the distance the body can travel in the step.</summary>
        internal void SetStepBounds(float dt)
        {
            this.Shape.GetWorldBounds(this.position, this.orientation, out this.BoundsMin, out this.BoundsMax);
            if (!this.isStatic)
            {
                float reach = 2f * this.LinearVelocity.Length() * dt + 0.01f;
                JVector grow = new JVector(reach, reach, reach);
                this.BoundsMin = JVector.Subtract(this.BoundsMin, grow);
                this.BoundsMax = this.BoundsMax + grow;
            }
        }

        /// <summary>Moves the position straight by the velocity (no update of the bounds).</summary>
        internal void Translate(float dt)
        {
            this.position = this.position + this.LinearVelocity * dt;
        }

        /// <summary>Turns each local axis by the angular velocity, then re-orthonormalises.</summary>
        internal void IntegrateOrientation(float dt)
        {
            if (this.AngularVelocity.LengthSquared() == 0) return;

            JVector w = this.AngularVelocity * dt;
            JVector x = this.orientation.Row(0), y = this.orientation.Row(1);
            x = JVector.Normalize(x + JVector.Cross(w, x));
            y = y + JVector.Cross(w, y);
            y = JVector.Normalize(JVector.Subtract(y, x * JVector.Dot(x, y)));
            this.orientation = JMatrix.FromRows(x, y, JVector.Cross(x, y));
        }
    }
}
