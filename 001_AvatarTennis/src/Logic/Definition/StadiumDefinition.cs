/*
 * Describes one stadium loaded from XML: its court surface, lighting, collision mesh and thumbnail
 * count, asset paths derived from its id, and lists of POI, impostor and avatar decoration
 * definitions. ParseXml reads the root attributes first. It then hands each Avatar and POI element
 * under Decorations, and each element under Imposters, to the matching child parser.
 * StadiumDefinitionManager builds one instance per stadium file, and StadiumItem uses the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Quasar.Global;
using System.Xml.Linq;
using Quasar.Language;

namespace AvatarTennis.Logic.Definition
{
	internal class StadiumDefinition
	{

		private List<PoiDefinition> poiList = new List<PoiDefinition>();
		private List<ImposterDefinition> impostorList = new List<ImposterDefinition>();
		private List<AvatarDecorationDefinition> avatarDecorationList = new List<AvatarDecorationDefinition>();

		private string scene, icon;

		private string id, name, impostorAnimation, impostorAnimationAlt;

		private CourtSurface surface;
		private Vector3 lightPos, ambient, lightDiffuse;
		private string collisionMesh;

		private int thumbnailCount;

		public CourtSurface Surface { get { return surface; } }
		public Vector3 LightPosition { get { return lightPos; } }
		public Vector3 Ambient { get { return ambient; } }
		public Vector3 LightDiffuse { get { return lightDiffuse; } }
		public string CollisionMesh { get { return collisionMesh; } }

		public string GetThumbnailPath(int seed)
		{
			StringBuilder sb = new StringBuilder("GUI/TournamentIcons/");
			sb.Append(id);
			
			// Maps a seed onto a thumbnail number: with 3 thumbnails and seed 7, 7 % 3 + 1 = 2.
			// thumbnailCount must be non-zero, or the modulo throws.
			int seedIndex = GameMath.Clamp(1, thumbnailCount, seed % thumbnailCount + 1);

			sb.AppendNumber(seedIndex);

			return sb.ToString();
		}

		public string Scene
		{
			get { return scene; }
		}
		public string Icon
		{
			get { return icon; }
		}

		public string ID
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}

		public string ImpostorAnimation
		{
			get { return impostorAnimation; }
		}

		public string ImpostorAnimationAlt
		{
			get { return impostorAnimationAlt; }
		}
	
		public List<PoiDefinition> POIs
		{
			get { return poiList; }
		}

		public List<ImposterDefinition> Impostors
		{
			get { return impostorList; }
		}

		public List<AvatarDecorationDefinition> AvatarDecorations
		{
			get { return avatarDecorationList; }
		}


		public static StadiumDefinition ParseXml(XElement xe)
		{
			StadiumDefinition result = new StadiumDefinition();

			// Defaults to grass when the attribute is absent; a value other than clay, grass or
			// hard matches no case and leaves surface at its default value.
			string surface = XDocHelper.GetAttribute(xe, "surface", "Grass").ToLower();
			switch (surface)
			{
				case "clay":
					result.surface = CourtSurface.Clay;
					break;
				case "grass":
					result.surface = CourtSurface.Grass;
					break;
				case "hard":
					result.surface = CourtSurface.Hard;
					break;
			}
			result.collisionMesh = XDocHelper.GetAttribute(xe, "collision");
			result.thumbnailCount = XDocHelper.ParseIntAttribute(xe, "thumbnails", 1);

			// The scene attribute doubles as the stadium id, which also names the icon, scene and
			// thumbnail assets; with no attribute the id is TraditionalCourt, giving
			// "Scenes/TraditionalCourt".
			result.id = XDocHelper.GetAttribute(xe, "scene", "TraditionalCourt");
			// The attribute holds a translation key that Translate turns into the display name.
			result.name = XDocHelper.GetAttribute(xe, "name", "TRADITIONAL_COURT_NAME").Translate();
			result.icon = "GUI/StadiumIcons/" + result.id;


			result.scene = "Scenes/" + result.id;

			result.lightPos = XDocHelper.ParseVector3Attribute(xe, "lightPosition", new Vector3(-100f, 100f, 100f));
			result.ambient = XDocHelper.ParseColor3Attribute(xe, "ambient", new Vector3(0.5f));
			result.lightDiffuse = XDocHelper.ParseColor3Attribute(xe, "lightDiffuse", Vector3.One);

			XElement decorations = xe.Element("Decorations");

			// Descendants walks every nesting level, so Avatar and POI elements are found even
			// inside grouping elements, and other names are skipped. The Decorations element must
			// exist, because Descendants is called on it directly.
			foreach (XElement element in decorations.Descendants())
			{
				if (element.Name == "Avatar")
				{
					result.avatarDecorationList.Add(AvatarDecorationDefinition.ParseXml(element));
				}
				else if (element.Name == "POI")
				{
					result.poiList.Add(PoiDefinition.ParseXml(element));
				}
			}

			XElement imposters = xe.Element("Imposters");

			result.impostorAnimation = XDocHelper.GetAttribute(imposters, "mainAnimation", null);
			if (result.impostorAnimation != null)
			{
				result.impostorAnimation = "Animations/" + result.impostorAnimation;
			}

			result.impostorAnimationAlt = XDocHelper.GetAttribute(imposters, "altAnimation", null);
			if (result.impostorAnimationAlt != null)
			{
				result.impostorAnimationAlt = "Animations/" + result.impostorAnimationAlt;
			}

			// Unlike decorations, every descendant here becomes an impostor, whatever its element
			// name.
			foreach (XElement element in imposters.Descendants())
			{
				result.impostorList.Add(ImposterDefinition.ParseXml(element));
			}

			return result;
		}

	}
}
