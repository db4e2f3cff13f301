/*
 * Runs the documentation generator end to end on a temporary documentation.xml and checks the HTML
 * pages it writes, and also checks the Save and LoadDocumentation round trip. Because the current
 * directory is process-wide, RunDocGenerator changes it only for the call and restores it in
 * finally.
 */
using System;
using System.IO;
using Xunit;
using Doc = Documentation.Documentation;

namespace Tests
{
    public class DocGeneratorTests
    {
        /// <summary>
        /// Runs the program's Main in a new folder holding the given documentation.xml, with the
        /// header and footer from the test's folder, and returns that folder.
        /// </summary>
        static string RunDocGenerator(string topics)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // The topics are wrapped in the Documentation and topics elements that XmlSerializer
            // expects for the Documentation type.
            File.WriteAllText(Path.Combine(dir, "documentation.xml"), "<Documentation><topics>" + topics + "</topics></Documentation>");
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try {
                // Main receives a single argument, the test binary folder ending in a directory
                // separator.
                typeof(Doc).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar } });
            }
            finally {
                Environment.CurrentDirectory = before;
            }
            return dir;
        }

        /// <summary>
        /// Control is a visible topic whose one item has link LoopItem. After Basics and a hidden
        /// topic it becomes topic2.htm, and directly after Basics it becomes topic1.htm.
        /// </summary>
        const string Control =
            "<Topic name='Control'><subtopics><Subtopic name='Loops and more'><items>" +
            "<Item><date>2003-02-02</date><text>Loop text</text><url>http://example.org/loop</url><urlText>loop page</urlText><link>LoopItem</link></Item>" +
            "</items></Subtopic></subtopics></Topic>";

        [Fact]
        public void PagesLinkAcrossTopicsShowReferencedItemsAndLeaveHiddenOnesOut()
        {
            string dir = RunDocGenerator(
                "<Topic name='Basics'><subtopics><Subtopic name='Data Types'><items>" +
                "<Item><date>2003-01-01</date><text>See ^Loops the loops^ and ^loopitem an item^.</text><link>intro</link></Item>" +
                "<Item hide='yes'><text>SECRET</text><link>secret</link></Item>" +
                "<Item reference='loopitem' />" +
                "</items></Subtopic></subtopics></Topic>" +
                "<Topic name='Hidden' hide='1'><subtopics /></Topic>" + Control);

            string page = File.ReadAllText(Path.Combine(dir, "topic0.htm"));
            Assert.StartsWith("<html>", page);
            Assert.EndsWith("</html>", page.Trim());
            Assert.Contains("<h1>Basics</h1>", page);
            Assert.Contains("<a name=\"data\"></a>", page);
            // The text ^target words^ becomes a link to target, resolved across pages. The asserts
            // expect the subtopic anchor to be the lowercased first word of its name, loops for
            // Loops and more and data for Data Types. They also expect loopitem to match the item
            // linked LoopItem.
            Assert.Contains("See <a href=\"topic2.htm#loops\">the loops</a> and <a href=\"topic2.htm#loopitem\">an item</a>.", page);
            // The item carrying only reference='loopitem' is expected to render the referenced
            // item's text and URL in place.
            Assert.Contains("Loop text <a href=\"http://example.org/loop\">loop page</a>", page);
            Assert.DoesNotContain("SECRET", page);
            // A hidden topic gets no page but still takes a number, which is why Control lands in
            // topic2.htm.
            Assert.False(File.Exists(Path.Combine(dir, "topic1.htm")));
            Assert.Contains("<a name=\"loopitem\"></a>2003-02-02", File.ReadAllText(Path.Combine(dir, "topic2.htm")));
        }

        [Fact]
        public void CreateLinksLeavesUnresolvedAndBrokenReferencesAsTheyAre()
        {
            string dir = RunDocGenerator(
                "<Topic name='Basics'><subtopics><Subtopic name='Data'><items>" +
                "<Item><text>^nothing here^ then ^loops found^</text></Item>" +
                "<Item><text>no space ^after</text></Item>" +
                "<Item><text>not ^loops closed</text></Item>" +
                "</items></Subtopic></subtopics></Topic>" + Control);

            string page = File.ReadAllText(Path.Combine(dir, "topic0.htm"));
            // A target that resolves to nothing stays as literal text, and the scan still converts
            // the next marker.
            Assert.Contains("^nothing here^ then <a href=\"topic1.htm#loops\">found</a>", page);
            // A caret with no space after its target word, or with no closing caret, is left
            // unchanged.
            Assert.Contains("no space ^after", page);
            Assert.Contains("not ^loops closed", page);
        }

        [Fact]
        public void SaveKeepsBackupAndLoadReadsTheSavedFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "previous");
            Doc doc = new Doc(new Documentation.Topic[] {
                new Documentation.Topic("Basics", new Documentation.Subtopic[] {
                    new Documentation.Subtopic("Data Types", "", "data", new Documentation.Item[] {
                        new Documentation.Item("2003-01-01", "text", "http://example.org", "more", "intro") }) }) });

            doc.Save(file);

            // Save keeps the file's previous contents in a copy with .bak appended before writing.
            Assert.Equal("previous", File.ReadAllText(file + ".bak"));
            Doc loaded = Doc.LoadDocumentation(file);
            Assert.Equal("Data Types", loaded.topics[0].subtopics[0].name);
            Assert.Equal("intro", loaded.topics[0].subtopics[0].items[0].link);
            Assert.Equal("more", loaded.topics[0].subtopics[0].items[0].urlText);
        }
    }
}
