/*
 * Loads every stadium definition once, through a singleton created by the static constructor on
 * first use of the type. Each file in the Stadiums directory is loaded through the content manager
 * and parsed. Lookups go by id (first match, else null), by index (out of range gives null) or at
 * random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasar.Global;
using Quasar.ContentPipeline;
using System.Xml.Linq;

namespace AvatarTennis.Logic.Definition
{
	class StadiumDefinitionManager
	{

		private static StadiumDefinitionManager instance;
		public static StadiumDefinitionManager Instance { get { return instance; } }
		
		private List<StadiumDefinition> stadiums;

		public int DefinitionCount
		{
			get { return stadiums.Count; }
		}

		public StadiumDefinition GetDefinition(string stadiumID)
		{
			foreach (StadiumDefinition def in stadiums)
			{
				if (def.ID == stadiumID) return def;
			}

			return null;
		}

		public StadiumDefinition RandomStadium
		{
			get
			{
				return GameMath.Random.PickOne<StadiumDefinition>(stadiums);
			}
		}

		public StadiumDefinition GetDefinition(int index)
		{
			if (index < 0 || index >= stadiums.Count) return null;
			return stadiums[index];
		}


		static StadiumDefinitionManager()
		{
			instance = new StadiumDefinitionManager();
		}
		private StadiumDefinitionManager()
		{
			stadiums = new List<StadiumDefinition>();

			DirectoryManager.DirectoryInfo directory = DirectoryManager.GetDirectory("Stadiums");

			// Stadium order, and so the result of index lookups, follows the order that GetFiles
			// returns.
			foreach (DirectoryManager.FileInfo file in directory.GetFiles())
			{
				XmlSource xmlsource = Engine.ContentManager.Load<XmlSource>("Stadiums/" + file.Name);
				XDocument doc = XDocument.Parse(xmlsource.XmlCode);

				stadiums.Add(StadiumDefinition.ParseXml(doc.Root));
			}

		}




	}
}
