/*
 * Turns an XML-serialized tree of topics, subtopics and items into static HTML pages, one page per
 * visible topic, each wrapped in shared header and footer fragments. Main loads the tree, writes
 * each subtopic as a headed table preceded by an anchor, and writes each visible item as a row.
 * Items that carry a reference are replaced by the item FindItem locates. Item text passes through
 * CreateLinks, which rewrites caret markers into links to the page and anchor holding the target.
 * The anchor names written by GetLink and by lowercased, trimmed item links are the same keys
 * CreateLinks and FindItem match against, so the two sides must stay in step.
 */
using System;

namespace Documentation {

    public class Item {
        /// <summary>
        /// Main skips the item when hide holds any non-empty value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string hide = "";
        [System.Xml.Serialization.XmlAttribute]
        public string wide = "";
        /// <summary>
        /// When non-empty, Main renders the item whose link matches this value instead of this
        /// item's own fields.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string reference = "";
        public string date = "";
        public string text = "";
        public string url = "";
        public string urlText = "";
        public string notes = "";
        public string altUrls = "";
        /// <summary>
        /// Anchor name, matched without regard to case or surrounding spaces by CreateLinks and
        /// FindItem.
        /// </summary>
        public string link = "";

        /// <summary>
        /// Leaves hide, wide, reference, notes and altUrls at their empty defaults.
        /// </summary>
        public Item(string date, string text, string url, string urlText, string link) {
            this.date = date;
            this.text = text;
            this.url = url;
            this.urlText = urlText;
            this.link = link;
        }
        /// <summary>
        /// Parameterless constructor so XmlSerializer can create instances.
        /// </summary>
        public Item() {}
    }

    public class Subtopic {
        [System.Xml.Serialization.XmlAttribute]
        public string name = "";
        [System.Xml.Serialization.XmlAttribute]
        public string link = "";
        [System.Xml.Serialization.XmlAttribute]
        public string shortName = "";
        [System.Xml.Serialization.XmlAttribute]
        public string hide = "";
        /// <summary>
        /// Starts as an empty array rather than null, so code built with the parameterless
        /// constructor can loop over it directly.
        /// </summary>
        public Item[] items = new Item[0];

        public Subtopic(string name, string link, string shortName, Item[] items) {
            this.shortName = shortName;
            this.name = name;
            this.link = link;
            this.items = items;
        }
        public Subtopic() {}
    }

    public class Topic {
        [System.Xml.Serialization.XmlAttribute]
        public string name = "";
        [System.Xml.Serialization.XmlAttribute]
        public string hide = "";
        public Subtopic[] subtopics = new Subtopic[0];

        public Topic(string name, Subtopic[] subtopics) {
            this.name = name;
            this.subtopics = subtopics;
        }
        public Topic() {}
    }

    public partial class Documentation {

        public Topic[] topics = new Topic[0];

        public Documentation(Topic[] topics) {
            this.topics = topics;
        }
        public Documentation() { }

        public static Documentation LoadDocumentation() {
            return LoadDocumentation("documentation.xml");
        }

        public void Save() {
            Save("documentation.xml");
        }

        /// <summary>
        /// Before writing, copies any existing file to its full path plus ".bak", replacing an
        /// older backup, because the StreamWriter below truncates the original.
        /// </summary>
        public void Save(string filename) {
            System.IO.FileInfo fi = new System.IO.FileInfo(filename);
            if (fi.Exists) {
                fi.CopyTo(fi.FullName + ".bak", true);
            }
            System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(Documentation));
            System.IO.StreamWriter file = new System.IO.StreamWriter(filename);
            writer.Serialize(file, this);
            file.Close();
        }
    }

    class DocGenerator {
        /// <summary>
        /// Writes topic&lt;i&gt;.htm for each topic of documentation.xml in the current folder,
        /// between header.htm and footer.htm from the folder given as the first argument.
        /// </summary>
        static void Main(string[] args) {
            // args[0] must be present, because AddFile reads it for every visible topic.
            Documentation f = Documentation.LoadDocumentation();
            for (int t = 0; t < f.topics.Length; t++) {
                Topic topic = f.topics[t];
                // The file number is the topic's position in the array with hidden topics counted,
                // so numbers can skip and still agree with the indexes CreateLinks puts into
                // hrefs.
                if (topic.hide != "") continue;
                System.IO.StreamWriter sw = new System.IO.StreamWriter("topic" + t + ".htm");
                AddFile(sw, "header.htm", args[0]);
                sw.WriteLine("<h1>" + topic.name + "</h1>");
                foreach (Subtopic st in topic.subtopics) {
                    if (st.hide != "") continue;
                    sw.WriteLine("<a name=\"" + GetLink(st) + "\"></a>");
                    sw.WriteLine(DoTableHead(st.name, 600));
                    foreach (Item shown in st.items) {
                        if (shown.hide != "") continue;
                        // A referencing item shows another item's content; a reference that
                        // matches nothing drops the row, and the target's own hide flag is not
                        // consulted.
                        Item item = shown;
                        if (shown.reference != "") {
                            item = FindItem(shown.reference, f);
                            if (item == null) continue;
                        }
                        // The anchor uses the lowercased, trimmed link so that CreateLinks can
                        // target it with its lowercased marker word.
                        sw.WriteLine("<tr><td valign=top><a name=\"" + item.link.ToLower().Trim() + "\"></a>" + item.date +
                            "</td><td>" + CreateLinks(f, item.text) + " <a href=\"" + item.url + "\">" + item.urlText + "</a></td></tr>");
                    }
                    sw.WriteLine(DoTableFoot());
                }
                AddFile(sw, "footer.htm", args[0]);
                sw.Close();
            }
        }

        /// <summary>
        /// Example: name "Getting Started" with a blank link yields "getting"; a link of " Setup "
        /// yields "setup".
        /// </summary>
        static string GetLink(Subtopic st) {
            string link = st.link.Trim();
            if (link == "") {
                int end = st.name.IndexOf(" ");
                if (end != -1) {
                    link = st.name.Substring(0, end);
                }
                else {
                    link = st.name;
                }
            }
            return link.ToLower().Trim();
        }

        /// <summary>
        /// Markers take the form ^target shown text^: the word after the opening caret up to the
        /// first space is the target, and the rest up to the next caret is the link text. Example:
        /// "See ^setup the setup page^." becomes See &lt;a href="topic3.htm#setup"&gt;the setup
        /// page&lt;/a&gt;. when a subtopic or item in topics[3] has anchor "setup".
        /// </summary>
        static string CreateLinks(Documentation f, string text) {
            int posOpen = -1;
            int posClose = -1;
            int posLast = -1;
            while (true) {
                posOpen = text.IndexOf("^", posLast + 1);
                if (posOpen == -1) break;
                posClose = text.IndexOf(" ", posOpen + 1);
                // A marker with no space or no closing caret ends the scan and leaves the rest of
                // the text unchanged.
                if (posClose == -1) {
                    Console.WriteLine("Error(1) in CreateLinks");
                    break;
                }
                posLast = text.IndexOf("^", posClose + 1);
                if (posLast == -1) {
                    Console.WriteLine("Error(2) in CreateLinks");
                    break;
                }
                string find = text.Substring(posOpen + 1, posClose - posOpen - 1).ToLower().Trim();

                bool flag = false;
                int i = -1;
                // Finds the first topic holding a subtopic or item whose anchor equals the target,
                // and searches hidden entries too; only the topic index is kept, since the anchor
                // name is the target itself.
                for(int t = 0; t < f.topics.Length; t++) {
                    Topic topic = f.topics[t];
                    for (int s = 0; s < topic.subtopics.Length; s++) {
                        Subtopic st = topic.subtopics[s];
                        if (GetLink(st) == find) {
                            flag = true;
                            break;
                        }
                            for (int j = 0; j < st.items.Length; j++) {
                                if (st.items[j].link.ToLower().Trim() == find) {
                                    flag = true;
                                    break;
                                }
                            }
                        if (flag) break;
                    }
                    if (flag) {
                        i = t;
                        break;
                    }
                }

                if (i != -1) {
                    string linkText = "<a href=\"topic" + i + ".htm#" + find + "\">" +
                        text.Substring(posClose + 1, posLast - posClose - 1) + "</a>";
                    text = text.Substring(0, posOpen) + linkText + text.Substring(posLast + 1);
                    // Restarting just after the replaced marker's start means the next search
                    // begins inside the inserted anchor, which holds no caret from the display
                    // text. When the target is not found, posLast stays on the closing caret and
                    // the marker is left as written.
                    posLast = posOpen;
                } else {
                    Console.Write("    cannot find! " + find + "\n");
                }
            }
            return text;
        }

        /// <summary>
        /// Checks every item without stopping early, so when several links match, the last one in
        /// document order wins; returns null when none match.
        /// </summary>
        static Item FindItem(string reference, Documentation f) {
            string link = reference.ToLower().Trim();
            Item item = null;

            for (int t = 0; t < f.topics.Length; t++) {
                Topic topic = f.topics[t];
                for (int s = 0; s < topic.subtopics.Length; s++) {
                    Subtopic st = topic.subtopics[s];
                    for (int j = 0; j < st.items.Length; j++) {
                        if (st.items[j].link.ToLower().Trim() == link) {
                            item = st.items[j];
                        }
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Builds an outer table with a spacer column and a bold heading row, then leaves an inner
        /// table open for the item rows; DoTableFoot must follow to close it.
        /// </summary>
        static string DoTableHead(string prompt, int width) {
            string w = "width=" + width;
            string text = "<br>";
            int border = 0;
           text += "<table border=" +
               border + " cellspacing=0 cellpadding=0 " + w + ">\n";
            text += "<tr><td rowspan=5 height=30>&nbsp;&nbsp;&nbsp;&nbsp;</td></tr>";
            text += "<tr><td height=20>&nbsp;</td></tr>";
            text += "<tr><td colspan=2><table border=" +
                border + " cellpadding=5 " + w +
                "><tr><td class=tablehead2><b>" + prompt + "</b></td></tr></table></td></tr>";
            text += "<tr><td>&nbsp;</td><td><table border=" +
               border + " cellpadding=5 " + w + ">\n";
            return text;
        }

        /// <summary>
        /// Closes the inner table, its cell and row, and the outer table opened by DoTableHead.
        /// </summary>
        static string DoTableFoot() {
            return "  </table></td></tr></table>";
        }

        static void AddFile(System.IO.StreamWriter sw, string filename, string path) {
            // The path is joined to the file name with no separator, so the folder argument needs
            // a trailing slash, e.g. "tmpl/" + "header.htm".
            System.IO.FileStream fs = new System.IO.FileStream(path + filename, System.IO.FileMode.Open);
            System.IO.StreamReader rfsStreamReader = new System.IO.StreamReader(fs);
            string contents = rfsStreamReader.ReadToEnd();
            sw.WriteLine(contents);
            rfsStreamReader.Close();
        }
    }
}
