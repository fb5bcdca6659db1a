/*
 * Parses one crowd impostor XML entry into a position and a four-way facing, taking the X
 * component of GameMath's yaw/pitch/roll conversion of its rotation and snapping that angle with
 * AngleTo4Direction.
 */
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using Quasar.Xml;
using System.Xml.Linq;

namespace AvatarTennis.Logic.Definition
{
	class ImposterDefinition
	{

		private Vector3 position;
		private GameMath.Direction direction;

		public Vector3 Position
		{
           get { return position; }
		}
	
		public GameMath.Direction Direction
		{
			get { return direction; }
		}

		public static ImposterDefinition ParseXml(XElement xe)
		{
			ImposterDefinition result = new ImposterDefinition();

            Transform transform = new Transform();
            transform.FromXml(xe);
			result.position = transform.Translation;
			result.direction = GameMath.AngleTo4Direction(GameMath.QuaternionToYawPitchRoll(transform.Rotation).X);

			return result;
		}
		
	}
}
