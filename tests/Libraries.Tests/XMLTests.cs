/*
 * Round-trips a Plan through XMLHelper, both as a file and as a string. Plan holds nested
 * XmlDictionary values to check key order, an empty key, a null value, an empty inner dictionary,
 * and a missing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// Serialized shape for the round trip: dictionaries nested two deep beside plain string and
    /// int properties.
    /// </summary>
    public class Plan
    {
        public string Name { get; set; }
        public XmlDictionary<string, XmlDictionary<int, string>> Formulas { get; set; }
        public XmlDictionary<string, string> Notes { get; set; }
        public int Count { get; set; }
    }

    public class XMLTests
    {
        [Fact]
        public void ObjectWithNestedDictionariesRoundTrips()
        {
            Plan plan = new Plan { Name = "前三", Count = 3, Formulas = new XmlDictionary<string, XmlDictionary<int, string>>(), Notes = new XmlDictionary<string, string>() };
            plan.Formulas.Add("Q3", new XmlDictionary<int, string> { { 5, "01,02" }, { 7, null } });
            plan.Formulas.Add("", new XmlDictionary<int, string>());
            plan.Notes.Add("a", "b");
            // The GUID folder is never created, so Serialize must create the directory itself.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "plan.xml");
            XMLHelper.Serialize(file, plan);

            Plan back = XMLHelper.Deserialize<Plan>(file);
            Assert.Equal("前三", back.Name);
            Assert.Equal(3, back.Count);
            // Keys come back in insertion order, including the empty-string key.
            Assert.Equal(new[] { "Q3", "" }, back.Formulas.Keys);
            Assert.Equal("01,02", back.Formulas["Q3"][5]);
            Assert.Null(back.Formulas["Q3"][7]);
            Assert.Empty(back.Formulas[""]);
            Assert.Equal("b", back.Notes["a"]);
            // Reading a missing file gives null instead of throwing.
            Assert.Null(XMLHelper.Deserialize<Plan>(file + ".missing"));
            Assert.Equal("b", XMLHelper.DeserializeContent<Plan>(XMLHelper.Serialize(plan)).Notes["a"]);
        }
    }
}
