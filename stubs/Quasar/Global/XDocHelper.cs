// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public static class XDocHelper
    {
        public static string GetAttribute(this XElement e, string name) { throw new NotImplementedException(); }
        public static string GetAttribute(this XElement e, string name, string defaultValue) { throw new NotImplementedException(); }
        public static string GetParameter(this XElement e, string name) { throw new NotImplementedException(); }
        public static bool HasAttribute(this XElement e, string name) { throw new NotImplementedException(); }
        public static bool ParseBoolAttribute(this XElement e, string name) { throw new NotImplementedException(); }
        public static bool ParseBoolAttribute(this XElement e, string name, bool defaultValue) { throw new NotImplementedException(); }
        public static Vector3 ParseColor3Attribute(this XElement e, string name, Vector3 defaultValue) { throw new NotImplementedException(); }
        public static float ParseFloatAttribute(this XElement e, string name, float defaultValue) { throw new NotImplementedException(); }
        public static int ParseIntAttribute(this XElement e, string name) { throw new NotImplementedException(); }
        public static int ParseIntAttribute(this XElement e, string name, int defaultValue) { throw new NotImplementedException(); }
        public static List<string> ParseStringListAttribute(this XElement e, string name) { throw new NotImplementedException(); }
        public static Vector3 ParseVector3Attribute(this XElement e, string name, Vector3 defaultValue) { throw new NotImplementedException(); }
        public static void SetAttribute(this XElement e, string name, string value) { throw new NotImplementedException(); }
        public static void SetBoolAttribute(this XElement e, string name, bool value) { throw new NotImplementedException(); }
        public static void SetIntAttribute(this XElement e, string name, int value) { throw new NotImplementedException(); }
        public static void SetLongAttribute(this XElement e, string name, long value) { throw new NotImplementedException(); }
    }
}
