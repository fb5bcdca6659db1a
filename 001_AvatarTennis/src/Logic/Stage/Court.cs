/*
 * Creates the static physics bodies of a court and adds them to the stage's Jitter world. These
 * are a ground box, walls loaded as a triangle mesh from the stadium's collision mesh, and two net
 * boxes at different heights. Ground and walls get a restitution that depends on the court
 * surface. The hard net uses NetRestitution and the soft net has no bounce. Every body has zero
 * kinetic friction, and all of them are created once in the constructor and exposed through
 * read-only properties.
 */
using Jitter.Dynamics;
using Jitter.LinearMath;
using Jitter.Collision.Shapes;
using Quasar.GameUtils.Jitter;
using AvatarTennis.Logic.Definition;

namespace AvatarTennis.Logic.Stage
{
    /// <summary>
    /// Represents a court with the ground, walls and net
    /// </summary>
    class Court
    {

        #region Associated objects

        private Stage stage;

        #endregion

        #region Objects

        private RigidBody ground;
        private RigidBody walls;

        private RigidBody netHard;
        private RigidBody netSoft;

        #endregion

        #region Properties

        public RigidBody Ground
        {
            get { return ground; }
        }

        public RigidBody Walls
        {
            get { return walls; }
        }

        public RigidBody NetHard
        {
            get { return netHard; }
        }

        public RigidBody NetSoft
        {
            get { return netSoft; }
        }

        public StadiumDefinition Stadium
        {
            get { return stadium; }
        }

        public CourtSurface Surface
        {
            get
            {
                return stadium.Surface;
            }
        }

        #endregion

        #region Fields

        private StadiumDefinition stadium;

        #endregion

        #region Construction

        /// <summary>
        /// Create a new Court object that contains all required objects for the physical
        /// simulation in the stage
        /// </summary>
        /// <param name="stage">Stage to which this court belongs</param>
        /// <param name="stadium">Stadium definition with collision mesh</param>
        public Court(Stage stage, StadiumDefinition stadium)
        {
            this.stage = stage;
            // This must be assigned before any body is built, because Surface reads the stadium to
            // pick the ground and wall restitution.
            this.stadium = stadium;
            // Ground (simple box)
            BoxShape groundShape = new BoxShape(100, 10, 100);
            ground = new RigidBody(groundShape);
            // The box is 10 high and centred at y = -5, so its top face lies at y = 0, the playing
            // plane. It spans 100 along both X and Z.
            ground.Position = new JVector(0, -5, 0);
            ground.IsStatic = true;
            ground.Material.Restitution = GameGlobals.GroundRestitution(Surface);
            ground.Material.KineticFriction = 0.0f;
            ground.Material.StaticFriction = 0.0f;
            ground.SetMassProperties(JMatrix.Zero, 10, true);
            stage.World.AddBody(ground);

            // Walls (loaded as triangle mesh)
            TriangleMeshShape wallShape = Conversion.LoadCollisionMesh(stadium.CollisionMesh);
            // No Position is set, so the mesh is used in its own coordinates at the world origin.
            walls = new RigidBody(wallShape);
            walls.IsStatic = true;
            walls.Material.Restitution = GameGlobals.GroundRestitution(Surface);
            walls.Material.KineticFriction = 0.0f;
            walls.SetMassProperties(JMatrix.Zero, 10, true);
            stage.World.AddBody(walls);

            // Net top (hard)
            BoxShape netHardShape = new BoxShape(GameGlobals.CourtSize.X * 1.1f, GameGlobals.NetHeight, 0.05f);
            // The net is 1.1 times the court's X size wide and 0.05 thick, which puts it a little
            // past the court width.
            netHard = new RigidBody(netHardShape);
            netHard.IsStatic = true;
            netHard.Material.Restitution = GameGlobals.NetRestitution;
            netHard.Material.KineticFriction = 0.0f;
            // Both net boxes are centred on x = 0 and z = 0. This one is centred 0.4 up with
            // height NetHeight, and the soft one 0.825 up with height NetSoftHeight.
            netHard.Position = new JVector(0, .4f, 0);
            netHard.SetMassProperties(JMatrix.Zero, 1, true);
            stage.World.AddBody(netHard);

            // Net bottom (soft)
            BoxShape netSoftShape = new BoxShape(GameGlobals.CourtSize.X * 1.1f, GameGlobals.NetSoftHeight, .05f);
            netSoft = new RigidBody(netSoftShape);
            netSoft.IsStatic = true;
            // With zero restitution, a ball hitting this box loses its bounce, unlike the part
            // that uses NetRestitution.
            netSoft.Material.Restitution = 0.0f;
            netSoft.Material.KineticFriction = 0.0f;
            netSoft.Position = new JVector(0, .825f, 0);
            netSoft.SetMassProperties(JMatrix.Zero, 1, true);
            stage.World.AddBody(netSoft);
        }

        #endregion
    }
}
