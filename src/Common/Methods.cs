/*
 * Converts objects to and from XML strings with XmlSerializer. Serializing uses the object's
 * runtime type and throws on null; deserializing needs XML of a T.
 */
using System.IO;
using System.Xml.Serialization;

namespace Common
{
    public static class Methods
    {
        public static string SerializeObjectToXML(object item)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(item.GetType()).Serialize(writer, item);
                return writer.ToString();
            }
        }

        public static T DeserializeXMLToObject<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
