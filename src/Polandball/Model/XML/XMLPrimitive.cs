/*
 * One saved entry: an enum member's name and its stored index.
 */
using System.Xml.Serialization;

namespace Polandball.Model.XML {
    public class XMLPrimitive {
        [XmlAttribute("name")]
        public string Name;
        public int Index;
    }
}
