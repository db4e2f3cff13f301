/*
 * Rebuilds a Documentation object from the XML file at the given path with XmlSerializer, so the
 * file must have the shape Save(string) writes; any read or parse error reaches the caller as an
 * exception.
 */
using System;

namespace Documentation {

    public partial class Documentation {

        /// <summary>
        /// Reads a file written by Save(string).
        /// </summary>
        public static Documentation LoadDocumentation(string filename) {
            System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(Documentation));
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            Documentation documentation = (Documentation)reader.Deserialize(file);
            file.Close();
            return documentation;
        }
    }
}
