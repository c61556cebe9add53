/*
 * Lets a dictionary pass through XmlSerializer as a Dictionary element with one Item per entry.
 * Each Item has a Key and a Value child that wrap the XmlSerializer output for the key and value
 * types. WriteXml and ReadXml share this layout.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace L.BrineLor
{
    /// <summary>
    /// 可XML序列化的字典
    /// </summary>
    [XmlRoot("Dictionary")]
    public class XmlDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // IsEmptyElement must be read before Read moves on; a self-closed Dictionary has no
            // end tag, so returning early avoids the final ReadEndElement.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty) return;
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Whitespace, comments and other non-element nodes between items are skipped.
                if (reader.NodeType != XmlNodeType.Element) { reader.Read(); continue; }
                bool itemEmpty = reader.IsEmptyElement;
                reader.ReadStartElement("Item");
                // A self-closed Item adds no entry.
                if (itemEmpty) { reader.MoveToContent(); continue; }
                reader.ReadStartElement("Key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                // A missing or empty Value leaves default(TValue), such as null for a reference
                // type or 0 for int.
                TValue value = default(TValue);
                reader.MoveToContent();
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Value")
                {
                    bool valueEmpty = reader.IsEmptyElement;
                    reader.ReadStartElement("Value");
                    if (!valueEmpty)
                    {
                        reader.MoveToContent();
                        if (reader.NodeType == XmlNodeType.Element) value = (TValue)valueSerializer.Deserialize(reader);
                        reader.ReadEndElement();
                    }
                }
                // Dictionary.Add throws on a repeated key, so duplicate Key elements fail the
                // read.
                this.Add(key, value);
                reader.ReadEndElement();
                reader.MoveToContent();
            }
            // Consumes the Dictionary end tag so the caller's reader continues after this element.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> item in this)
            {
                writer.WriteStartElement("Item");
                writer.WriteStartElement("Key");
                keySerializer.Serialize(writer, item.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("Value");
                // A null value is written as an empty Value element, which ReadXml turns back into
                // default(TValue).
                if (item.Value != null) valueSerializer.Serialize(writer, item.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
