using System;
using System.IO;
using System.Xml.Serialization;

namespace Core.Converters
{
    /// <summary>
    /// Сериализация объектов в XML и обратно.
    /// </summary>
    public static class XmlConverter<T>
    {
        public static T ConvertFromXml(string xml)
        {
            return ConvertFromXml(xml, typeof(T));
        }

        public static T ConvertFromXml(string xml, Type type)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static string ConvertToXml(T obj, Type type)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, obj);
                return writer.ToString();
            }
        }
    }
}
