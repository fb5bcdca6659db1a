// Stand-in for the Jitter physics library (written from the game's callers): broadphase and pair filter.
using System.Collections.Generic;
using Jitter.Dynamics;

namespace Jitter.Collision
{
    /// <summary>Anything the broadphase sorts; bodies are the only kind here.</summary>
    public interface IBroadphaseEntity
    {
    }

    /// <summary>Asked for every pair whose bounds overlap; false drops the pair for this step.</summary>
    public delegate bool PassedBroadphaseHandler(IBroadphaseEntity entity1, IBroadphaseEntity entity2);

    /// <summary>Three indices into a mesh's vertex list, one triangle.</summary>
    public struct TriangleVertexIndices
    {
        public int I0;
        public int I1;
        public int I2;

        public TriangleVertexIndices(int i0, int i1, int i2)
        {
            this.I0 = i0;
            this.I1 = i1;
            this.I2 = i2;
        }
    }

    internal struct BodyPair
    {
        public RigidBody Body1;
        public RigidBody Body2;

        public BodyPair(RigidBody body1, RigidBody body2)
        {
            this.Body1 = body1;
            this.Body2 = body2;
        }
    }

    /// <summary>
    /// Finds the pairs of bodies that may touch in a step. Pairs of two static bodies are never
    /// reported; every other overlapping pair goes through PassedBroadphase.
    /// </summary>
    public abstract class CollisionSystem
    {
        public event PassedBroadphaseHandler PassedBroadphase;

        internal readonly List<RigidBody> Bodies = new List<RigidBody>();

        /// <summary>Adds to pairs every pair whose current bounds overlap.</summary>
        internal abstract void FindOverlaps(List<BodyPair> pairs);

        internal void FindPairs(List<BodyPair> pairs)
        {
            pairs.Clear();
            this.FindOverlaps(pairs);
            int kept = 0;
            for (int i = 0; i < pairs.Count; i++)
            {
                BodyPair pair = pairs[i];
                if (pair.Body1.IsStatic && pair.Body2.IsStatic) continue;

                PassedBroadphaseHandler handler = this.PassedBroadphase;
                if (handler != null && !handler(pair.Body1, pair.Body2)) continue;

                pairs[kept++] = pair;
            }

            pairs.RemoveRange(kept, pairs.Count - kept);
        }
    }

    /// <summary>
    /// Sweep and prune on the X axis: bodies sorted by the low X of their bounds, each checked
    /// against the following ones until their low X passes its high X.
    /// </summary>
    public class CollisionSystemSAP : CollisionSystem
    {
        internal override void FindOverlaps(List<BodyPair> pairs)
        {
            List<RigidBody> list = this.Bodies;
            // Insertion sort: the order changes little from one step to the next.
            for (int i = 1; i < list.Count; i++)
            {
                RigidBody body = list[i];
                int j = i - 1;
                while (j >= 0 && list[j].BoundsMin.X > body.BoundsMin.X)
                {
                    list[j + 1] = list[j];
                    j--;
                }

                list[j + 1] = body;
            }

            for (int i = 0; i < list.Count; i++)
            {
                for (int j = i + 1; j < list.Count && list[j].BoundsMin.X <= list[i].BoundsMax.X; j++)
                {
                    RigidBody a = list[i], b = list[j];
                    if (Narrowphase.Overlaps(a.BoundsMin, a.BoundsMax, b.BoundsMin, b.BoundsMax))
                    {
                        // The older body comes first, so a pair keeps its order from step to step.
                        pairs.Add(a.Id < b.Id ? new BodyPair(a, b) : new BodyPair(b, a));
                    }
                }
            }
        }
    }
}
