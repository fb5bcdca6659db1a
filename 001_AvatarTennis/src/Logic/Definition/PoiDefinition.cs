/*
 * Parses one POI XML element into a position, a rotation and a PoiType. StadiumDefinition collects
 * these objects, and StadiumItem turns each one into a PoiTextItem.
 */
using System;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using Quasar.Xml;

namespace AvatarTennis.Logic.Definition
{
	class PoiDefinition
	{

		PoiType type;
		Vector3 position;
		Quaternion rotation;

		public PoiType Type
		{
			get { return type; }
		}

		public Vector3 Position
		{
			get { return position; }
		}

		public Quaternion Rotation
		{
			get { return rotation; }
		}


		public static PoiDefinition ParseXml(XElement xe)
		{
			PoiDefinition result = new PoiDefinition();

            Transform transform = new Transform();
            transform.FromXml(xe);
            result.position = transform.Translation;
            result.rotation = transform.Rotation;

			// The name is matched exactly and with case: "Player1Name" gives Player1Name, but
			// "player1name" or any other unlisted text falls to the default branch and becomes
			// Player2Serve.
			string name = XDocHelper.GetAttribute(xe, "name");

			switch (name)
			{
				case "SpeedMeter": result.type = PoiType.SpeedMeter; break;
				case "Player1Games": result.type = PoiType.Player1Games; break;
				case "Player1Name": result.type = PoiType.Player1Name; break;
				case "Player1Points": result.type = PoiType.Player1Points; break;
				case "Player1Serve": result.type = PoiType.Player1Serve; break;
				case "Player2Games": result.type = PoiType.Player2Games; break;
				case "Player2Name": result.type = PoiType.Player2Name; break;
				case "Player2Points": result.type = PoiType.Player2Points; break;
				default: result.type = PoiType.Player2Serve; break;
			}

			return result;
		}

        /// <summary>
        /// Values mirror the names accepted in ParseXml; Player2Serve has no case of its own and is
        /// reached only through the default branch.
        /// </summary>
        public enum PoiType
		{
			SpeedMeter,
			Player1Games,
			Player1Name,
			Player1Points,
			Player1Serve,
			Player2Games,
			Player2Name,
			Player2Points,
			Player2Serve
		}
	}
}
