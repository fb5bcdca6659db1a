/*
 * Builds character definitions from XML elements. AIPlayerDefinition.Parse turns the id attribute
 * into a translated name and reads an aggressiveness value that defaults to 0.25. It also reads a
 * Skills child element and a base64 "Avatar" parameter, which becomes an AvatarDescription.
 * FixedCharacterDefinition extends that parse with the id and a translated description. Its static
 * ParseXml creates and fills an instance.
 */
using System;
using System.Xml.Linq;
using Quasar.Global;
using Quasar.Language;
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarTennis.Logic.Definition
{
    class AIPlayerDefinition : ICharacterDefinition
    {
        #region Properties

        private string name;
        public string Name
        {
            get { return name; }
        }

        protected AvatarDescription avatarDescription;
        public AvatarDescription AvatarDescription
        {
            get { return avatarDescription; }
        }

        protected PlayerSkills skills;
        public PlayerSkills Skills
        {
            get { return skills; }
        }

        private float aggressiveness;
        public float Aggressiveness
        {
            get { return aggressiveness; }
        }

        #endregion

        #region Initialization

        protected virtual void Parse(XElement xe)
        {
            string id = xe.GetAttribute("id");
            // The id is used as written, so id "ace" gives the key "CHARACTER_ace_NAME", while the
            // description key upper-cases the id.
            name = ("CHARACTER_" + id + "_NAME").Translate();

            aggressiveness = xe.ParseFloatAttribute("aggressiveness", .25f);

            skills = PlayerSkills.ParseXml(xe.Element("Skills"));

            // Convert.FromBase64String throws if the parameter is null or is not valid base64, so
            // a malformed avatar stops the whole parse.
            byte[] data = Convert.FromBase64String(xe.GetParameter("Avatar"));
            avatarDescription = new AvatarDescription(data);
        }

        #endregion

    }

    class FixedCharacterDefinition : AIPlayerDefinition
    {
        #region Properties

        private string id;
        public string Id
        {
            get { return id; }
        }

        private string description;
        public string Description
        {
            get { return description; }
        }

        #endregion

        #region Initialization

        protected override void Parse(XElement xe)
        {
            // The base parse runs first, so the name, skills and avatar are filled before the id
            // and description are added.
            base.Parse(xe);

            id = xe.GetAttribute("id");

            description = ("CHARACTER_" + id.ToUpper() + "_DESCRIPTION").Translate();
        }

        public static FixedCharacterDefinition ParseXml(XElement xe)
        {
            FixedCharacterDefinition fcd = new FixedCharacterDefinition();
            fcd.Parse(xe);

            return fcd;
        }

        #endregion
    }
}
