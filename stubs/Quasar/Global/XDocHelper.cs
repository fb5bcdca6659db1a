// Stand-in for the engine's XML attribute helpers: invariant numbers, "x,y,z" vectors, comma lists.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>
    /// A missing attribute reads as null, false or 0 unless a default is given; a malformed one
    /// throws.
    /// </summary>
    public static class XDocHelper
    {
        public static string GetAttribute(this XElement e, string name)
        {
            return e.GetAttribute(name, null);
        }

        public static string GetAttribute(this XElement e, string name, string defaultValue)
        {
            XAttribute attribute = e.Attribute(name);
            return attribute != null ? attribute.Value : defaultValue;
        }

        /// <summary>The attribute if present, else the value of the child element of that name.</summary>
        public static string GetParameter(this XElement e, string name)
        {
            if (e.HasAttribute(name))
            {
                return e.GetAttribute(name);
            }

            XElement child = e.Element(name);
            return child != null ? child.Value.Trim() : null;
        }

        public static bool HasAttribute(this XElement e, string name)
        {
            return e.Attribute(name) != null;
        }

        public static bool ParseBoolAttribute(this XElement e, string name)
        {
            return e.ParseBoolAttribute(name, false);
        }

        public static bool ParseBoolAttribute(this XElement e, string name, bool defaultValue)
        {
            string value = e.GetAttribute(name);
            return value != null ? bool.Parse(value.Trim()) : defaultValue;
        }

        public static Vector3 ParseColor3Attribute(this XElement e, string name, Vector3 defaultValue)
        {
            return e.ParseVector3Attribute(name, defaultValue);
        }

        public static float ParseFloatAttribute(this XElement e, string name, float defaultValue)
        {
            string value = e.GetAttribute(name);
            return value != null ? ParseFloat(value) : defaultValue;
        }

        public static int ParseIntAttribute(this XElement e, string name)
        {
            return e.ParseIntAttribute(name, 0);
        }

        public static int ParseIntAttribute(this XElement e, string name, int defaultValue)
        {
            string value = e.GetAttribute(name);
            return value != null ? int.Parse(value.Trim(), CultureInfo.InvariantCulture) : defaultValue;
        }

        /// <summary>The comma-separated items, trimmed, without empty ones; empty when missing.</summary>
        public static List<string> ParseStringListAttribute(this XElement e, string name)
        {
            List<string> result = new List<string>();
            string value = e.GetAttribute(name);
            if (value != null)
            {
                foreach (string item in value.Split(','))
                {
                    if (item.Trim().Length > 0)
                    {
                        result.Add(item.Trim());
                    }
                }
            }

            return result;
        }

        public static Vector3 ParseVector3Attribute(this XElement e, string name, Vector3 defaultValue)
        {
            string value = e.GetAttribute(name);
            if (value == null)
            {
                return defaultValue;
            }

            string[] parts = value.Split(',');
            return new Vector3(ParseFloat(parts[0]), ParseFloat(parts[1]), ParseFloat(parts[2]));
        }

        public static void SetAttribute(this XElement e, string name, string value)
        {
            e.SetAttributeValue(name, value);
        }

        public static void SetBoolAttribute(this XElement e, string name, bool value)
        {
            e.SetAttributeValue(name, value ? "true" : "false");
        }

        public static void SetIntAttribute(this XElement e, string name, int value)
        {
            e.SetAttributeValue(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetLongAttribute(this XElement e, string name, long value)
        {
            e.SetAttributeValue(name, value.ToString(CultureInfo.InvariantCulture));
        }

        internal static float ParseFloat(string value)
        {
            return float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
