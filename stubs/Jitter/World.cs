// Stand-in for the Jitter physics library (written from the game's callers): the physics world.
using System;
using System.Collections.Generic;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.LinearMath;

namespace Jitter
{
    /// <summary>
    /// Bodies, gravity and the step. A step: PreStep of every body; forces, gravity and damping
    /// into velocities; candidate pairs from the collision system (PassedBroadphase may drop them);
    /// contacts of overlapping bodies solved together; then each moving sphere is swept along its
    /// velocity (it stops where it first touches a box or a mesh triangle, that contact is solved
    /// at once, and it moves on with its new velocity), other bodies move straight; Update and
    /// PostStep of every body.
    /// </summary>
    public class World
    {
        private readonly CollisionSystem collisionSystem;
        private readonly List<RigidBody> bodies = new List<RigidBody>();
        private readonly List<BodyPair> pairs = new List<BodyPair>();
        private readonly List<ContactPoint> points = new List<ContactPoint>();
        private readonly List<Contact> contacts = new List<Contact>();
        private int iterations = 10;
        private int smallIterations = 4;
        private float timeLeft;

        public World(CollisionSystem collision)
        {
            this.collisionSystem = collision;
        }

        public ContactSettings ContactSettings { get; } = new ContactSettings();

        public JVector Gravity { get; set; } = new JVector(0, -9.81f, 0);

        /// <summary>Adds a body; a body already in this world is left as it is.</summary>
        public void AddBody(RigidBody body)
        {
            if (body.World == this) return;

            if (body.World != null) body.World.RemoveBody(body);

            body.World = this;
            this.bodies.Add(body);
            this.collisionSystem.Bodies.Add(body);
        }

        /// <summary>Removes a body and its contacts; false when it was not in this world.</summary>
        public bool RemoveBody(RigidBody body)
        {
            if (body.World != this) return false;

            body.World = null;
            this.bodies.Remove(body);
            this.collisionSystem.Bodies.Remove(body);
            // New lists, so a caller going through the old ones (in PostStep) is not disturbed.
            foreach (Arbiter arbiter in body.Arbiters)
            {
                RigidBody other = arbiter.Body1 == body ? arbiter.Body2 : arbiter.Body1;
                other.Arbiters = new List<Arbiter>(other.Arbiters);
                other.Arbiters.Remove(arbiter);
            }

            body.Arbiters = new List<Arbiter>();
            return true;
        }

        /// <summary>
        /// iterations: solver passes over the contacts of overlapping bodies; smallIterations:
        /// passes over the single contact a swept sphere makes when it touches something.
        /// </summary>
        public void SetIterations(int iterations, int smallIterations)
        {
            this.iterations = Math.Max(1, iterations);
            this.smallIterations = Math.Max(1, smallIterations);
        }

        /// <summary>
        /// Runs whole steps of length timestep for totalTime plus what was left from before, at
        /// most maxSteps of them. Time that would need more steps than that is dropped, and what is
        /// left under one step waits for the next call.
        /// </summary>
        public void Step(float totalTime, bool multithread, float timestep, int maxSteps)
        {
            if (timestep <= 0)
            {
                this.Step(totalTime, multithread);
                return;
            }

            this.timeLeft += totalTime;
            int steps = 0;
            while (this.timeLeft >= timestep && steps < maxSteps)
            {
                this.Step(timestep, multithread);
                this.timeLeft -= timestep;
                steps++;
            }

            if (this.timeLeft >= timestep) this.timeLeft = 0;
        }

        /// <summary>One step of timestep seconds (the work is never split over threads).</summary>
        public void Step(float timestep, bool multithread)
        {
            if (timestep <= 0) return;

            float dt = timestep;
            RigidBody[] snapshot = this.bodies.ToArray();
            foreach (RigidBody body in snapshot)
            {
                if (body.World == this) body.PreStep(dt);
            }

            foreach (RigidBody body in this.bodies)
            {
                body.IntegrateVelocity(this.Gravity, dt);
                body.SetStepBounds(dt);
            }

            // Last step's contacts go: arbiters are made afresh for each step.
            foreach (RigidBody body in this.bodies)
            {
                body.Arbiters.Clear();
            }

            this.collisionSystem.FindPairs(this.pairs);

            // A contact slower than this does not bounce: a resting body gains this much from
            // gravity in one step.
            float restingSpeed = 0.1f + this.Gravity.Length() * dt;

            this.contacts.Clear();
            foreach (BodyPair pair in this.pairs)
            {
                this.points.Clear();
                Narrowphase.Collide(pair.Body1, pair.Body2, this.points);
                foreach (ContactPoint point in this.points)
                {
                    this.contacts.Add(this.AddContact(pair.Body1, pair.Body2, point.Point, point.Normal,
                                                      point.Penetration));
                }
            }

            foreach (Contact contact in this.contacts)
            {
                contact.Prepare(this.ContactSettings, dt, restingSpeed);
            }

            for (int i = 0; i < this.iterations; i++)
            {
                foreach (Contact contact in this.contacts)
                {
                    contact.Iterate();
                }
            }

            // Spheres first, while the other bodies still stand where the step began.
            foreach (RigidBody body in this.bodies)
            {
                if (!body.IsStatic && body.Shape is SphereShape)
                {
                    this.SweepSphere(body, dt, restingSpeed);
                }
            }

            foreach (RigidBody body in this.bodies)
            {
                if (!body.IsStatic)
                {
                    if (!(body.Shape is SphereShape))
                    {
                        body.Translate(dt);
                    }

                    body.IntegrateOrientation(dt);
                }

                body.Update();
            }

            foreach (RigidBody body in snapshot)
            {
                if (body.World == this) body.PostStep(dt);
            }
        }

        /// <summary>
        /// Moves a sphere through the step: finds the first touch with any body of its pairs
        /// (moving bodies taken at their start pose plus their velocity), moves there, solves that
        /// contact alone and goes on with the time left; after four touches it stays put.
        /// </summary>
        private void SweepSphere(RigidBody sphere, float dt, float restingSpeed)
        {
            float radius = ((SphereShape)sphere.Shape).Radius;
            float time = 0;
            for (int touch = 0; touch < 4; touch++)
            {
                float left = dt - time;
                float first = left;
                BodyPair hitPair = default(BodyPair);
                RigidBody hitBody = null;
                JVector hitNormal = JVector.Zero, hitPoint = JVector.Zero;
                foreach (BodyPair pair in this.pairs)
                {
                    RigidBody other = pair.Body1 == sphere ? pair.Body2 : (pair.Body2 == sphere ? pair.Body1 : null);
                    if (other == null) continue;

                    JVector otherVelocity = other.IsStatic ? JVector.Zero : other.LinearVelocity;
                    JVector otherPosition = other.Position + otherVelocity * time;
                    JVector relative = JVector.Subtract(sphere.LinearVelocity, otherVelocity);
                    float toi;
                    JVector normal, point;
                    if (Narrowphase.SweepSphere(radius, sphere.Position, relative, first, other, otherPosition,
                                                out toi, out normal, out point))
                    {
                        first = toi;
                        hitPair = pair;
                        hitBody = other;
                        hitNormal = normal;
                        hitPoint = point;
                    }
                }

                if (hitBody == null)
                {
                    sphere.Translate(left);
                    return;
                }

                sphere.Translate(first);
                time += first;
                // The normal found points from the other body to the sphere.
                JVector normal12 = hitPair.Body1 == sphere ? hitNormal * -1f : hitNormal;
                Contact contact = this.AddContact(hitPair.Body1, hitPair.Body2, hitPoint, normal12, 0);
                contact.Prepare(this.ContactSettings, dt, restingSpeed);
                for (int i = 0; i < this.smallIterations; i++)
                {
                    contact.Iterate();
                }
            }
        }

        private Contact AddContact(RigidBody body1, RigidBody body2, JVector point, JVector normal, float penetration)
        {
            Arbiter arbiter = body1.Arbiters.Find(a => a.Body1 == body1 && a.Body2 == body2);
            if (arbiter == null)
            {
                arbiter = new Arbiter(body1, body2);
                body1.Arbiters.Add(arbiter);
                body2.Arbiters.Add(arbiter);
            }

            Contact contact = new Contact(body1, body2, point, normal, penetration);
            arbiter.ContactList.Add(contact);
            return contact;
        }
    }
}
