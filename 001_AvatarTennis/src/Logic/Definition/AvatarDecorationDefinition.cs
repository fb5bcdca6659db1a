/*
 * Holds one avatar placed as decoration in a stadium: its position, its rotation, an optional
 * animation path and which built-in avatar look to use. ParseXml fills these from an XML element,
 * turning the description attribute into an AvatarDescriptionType and prefixing the animation name
 * with the animations folder. The AvatarDescription property then maps that type to one of three
 * embedded byte arrays, decoded from base64 when the static fields are initialized, and wraps the
 * array in an AvatarDescription. StadiumDefinition.ParseXml creates these objects, and StadiumItem
 * reads them to build its decoration children.
 */
using System;
using Quasar;
using Quasar.Global;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Xml;


namespace AvatarTennis.Logic.Definition
{
	class AvatarDecorationDefinition
	{
		Vector3 position;
		Quaternion rotation;
		string animation;
		/// <summary>
		/// Set in ParseXml; Random is also what any unrecognised description string maps to.
		/// </summary>
		AvatarDescriptionType descriptionType;

		public Vector3 Position
		{
			get { return position; }
		}

		public Quaternion Rotation
		{
			get { return rotation; }
		}

		public string Animation
		{
			get { return animation; }
		}

		/// <summary>
		/// Builds a new AvatarDescription from the matching byte array on every read, so repeated
		/// reads return distinct objects; Random, and any value outside the three named ones,
		/// yields null.
		/// </summary>
		public AvatarDescription AvatarDescription
		{
			get
			{
				switch (descriptionType)
				{
				case AvatarDescriptionType.BallBoy:
					return new AvatarDescription(BallBoyDescription);
				case AvatarDescriptionType.BallBoy2:
					return new AvatarDescription(BallBoy2Description);
				case AvatarDescriptionType.Referee:
					return new AvatarDescription(RefereeDescription);
				case AvatarDescriptionType.Random:
				default:
					return null;
				}
			}
		}




		/// <summary>
		/// Reads position and rotation through a Transform's FromXml, then the optional animation
		/// and the description; nothing is checked beyond the description switch.
		/// </summary>
		public static AvatarDecorationDefinition ParseXml(XElement xe)
		{
			AvatarDecorationDefinition result = new AvatarDecorationDefinition();

            Transform transform = new Transform();
            transform.FromXml(xe);
            result.position = transform.Translation;
            result.rotation = transform.Rotation;

			// Null when the attribute is absent; only a non-null name gets the folder prefix
			// below, so a missing animation stays null rather than becoming the bare folder path.
			result.animation = XDocHelper.GetAttribute(xe, "animation", null);
			// Lower-casing first makes the match case-insensitive: "Referee", "REFEREE" and
			// "referee" all give Referee, while any other text falls to Random.
			switch (XDocHelper.GetAttribute(xe, "description").ToLower())
			{
			case "referee":
				result.descriptionType = AvatarDescriptionType.Referee;
				break;
			case "ballboy": 
				result.descriptionType = AvatarDescriptionType.BallBoy;
				break;
			case "ballboy2":
				result.descriptionType = AvatarDescriptionType.BallBoy2;
				break;
			default: result.descriptionType = AvatarDescriptionType.Random;
				break;
			}

			if (result.animation != null)
			{
				// For example, animation="Wave" becomes "Animations/Wave".
				result.animation =  "Animations/" + result.animation;
			}

			return result;

		}

        /// <summary>
        /// Random has no embedded data, and the AvatarDescription property returns null for it.
        /// </summary>
        public enum AvatarDescriptionType
        {
            Referee,
            BallBoy,
            BallBoy2,
            Random
        }

        /// <summary>
        /// Decoded once, when the type's static fields are initialized; the switch in the
        /// AvatarDescription property reads this array for Referee.
        /// </summary>
        static readonly byte[] RefereeDescription = Convert.FromBase64String(@"AQAAAAA/AAAAPwAAAAAQAAADHwADwcjxCaGcsuAACAAAAy0AA8HI8QmhnLLgACAAAAM4AAPByPEJoZyy4AAAgAAC5QADwcjxCaGcsuA/gAAAAAAAAAAAAAAAAAAAAAAgAAJ+AAPByPEJoZyy4D+AAAAAAAAAAAAAAAAAAAAAAEAAAmUAA8HI8QmhnLLgP4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA/gAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP4AAAAAAAAAAAAAAAAAAAP/HmEz/HxIL//Voa/8kP1P/HxIL//7IVP/ct0//7La+/+y2vgAAAAIAAAABwcjxCaGcsuAAAgAAAAAAAAAAAAAAAAAAAAAAAQACAAPByPEJoZyy4AABAAAAAAAAAAAAAAAAAAAAAAAEAf4AA8HI8QmhnLLgAAQAAP8fEgv/HxIL/x8SCwAAAggAbAABwcjxCaGcsuACCAAAAAAAAAAAAAAAAAAAAAAAEACSAAHByPEJoZyy4AAQAAAAAAAAAAAAAAAAAAAAAAAgAC8AAcHI8QmhnLLgACAAAAAAAAAAAAAAAAAAAAAAAQAAwAABwcjxCaGcsuABAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACAALwABwcjxCaGcsuAAIAAAAAAAAAAAAAAAAAAAAAAAEACSAAHByPEJoZyy4AAQAAAAAAAAAAAAAAAAAAAAAAAIAFQAAcHI8QmhnLLgAAgAAAAAAAAAAAAAAAAAAAAAAAQB/gADwcjxCaGcsuAABAAAAAAAAAAAAAAAAAAAAAAAAAC+DQgNAAAJAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAC0RuNWxlKI+WuVze40lb7P0UB8EQ==");

        /// <summary>
        /// Read by the AvatarDescription property for BallBoy.
        /// </summary>
        static readonly byte[] BallBoyDescription = Convert.FromBase64String(@"AQAAAAC/AAAAv4AAAAAQAAADIQADwcjxCaGcsuAACAAAAy4AA8HI8QmhnLLgACAAAAM8AAPByPEJoZyy4AAAgAAC6gADwcjxCaGcsuA/gAAAAAAAAAAAAAAAAAAAAAAgAAKCAAPByPEJoZyy4D+AAAAAAAAAAAAAAAAAAAAAAEAAAmYAA8HI8QmhnLLgP4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA/gAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP4AAAAAAAAAAAAAAAAAAAP/jlGv/HxIL//Voa/8kP1P/HxIL//7IVP/ct0//7La+/+y2vgAAAAIAAAABwcjxCaGcsuAAAgAAAAAAAAAAAAAAAAAAAAAAAQACAAPByPEJoZyy4AABAAAAAAAAAAAAAAAAAAAAAAAEAf4AA8HI8QmhnLLgAAQAAP8fEgv/HxIL/x8SCwAAAEADxQABwcjxCaGcsuAAQAAAAAAAAAAAAAAAAAAAAAAACAA+AAHByPEJoZyy4AAIAAAAAAAAAAAAAAAAAAAAAAAQAJoAAcHI8QmhnLLgABAAAAAAAAAAAAAAAAAAAAAAACAALgABwcjxCaGcsuAAIAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACAAMQABwcjxCaGcsuAAIAAAAAAAAAAAAAAAAAAAAAAAEACSAAHByPEJoZyy4AAQAAAAAAAAAAAAAAAAAAAAAAAIAEgAAcHI8QmhnLLgAAgAAAAAAAAAAAAAAAAAAAAAAAQB/gADwcjxCaGcsuAABAAAAAAAAAAAAAAAAAAAAAAAAAC+DQgNAAAJAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABz8pq4bjJNHHZe2EEgefUo+Gob4g==");

        /// <summary>
        /// Read by the AvatarDescription property for BallBoy2.
        /// </summary>
        static readonly byte[] BallBoy2Description = Convert.FromBase64String(@"AQAAAAC/AAAAv4AAAAAQAAADIQADwcjxCaGcsuAACAAAAy4AA8HI8QmhnLLgACAAAAM8AAPByPEJoZyy4AAAgAAC6gADwcjxCaGcsuA/gAAAAAAAAAAAAAAAAAAAAAAgAAKCAAPByPEJoZyy4D+AAAAAAAAAAAAAAAAAAAAAAEAAAmYAA8HI8QmhnLLgP4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA/gAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP4AAAAAAAAAAAAAAAAAAAP+YZS//HxIL//Voa/8kP1P/HxIL//7IVP/ct0//7La+/+y2vgAAAAIAAAABwcjxCaGcsuAAAgAAAAAAAAAAAAAAAAAAAAAAAQACAAPByPEJoZyy4AABAAAAAAAAAAAAAAAAAAAAAAAEAf4AA8HI8QmhnLLgAAQAAP8fEgv/HxIL/x8SCwAAAEADxQABwcjxCaGcsuAAQAAAAAAAAAAAAAAAAAAAAAAACAA+AAHByPEJoZyy4AAIAAAAAAAAAAAAAAAAAAAAAAAQAJoAAcHI8QmhnLLgABAAAAAAAAAAAAAAAAAAAAAAACAALgABwcjxCaGcsuAAIAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACAAMQABwcjxCaGcsuAAIAAAAAAAAAAAAAAAAAAAAAAAEACSAAHByPEJoZyy4AAQAAAAAAAAAAAAAAAAAAAAAAAIAEgAAcHI8QmhnLLgAAgAAAAAAAAAAAAAAAAAAAAAAAQB/gADwcjxCaGcsuAABAAAAAAAAAAAAAAAAAAAAAAAAAC+DQgNAAAJAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAYQB0Kc6AxuoO9vObmlm47uEFrkA==");

    }
}
