/*
 * Drives the program's entry point against a throwaway site: each test gets three documents in
 * nested folders, runs generation, index rebuild or purge, then checks which files remain and what
 * the records, DocBook files and HTML page contain.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace tests
{
    /// <summary>
    /// Runs the program from its start in a temporary site/programme folder beside site/documents;
    /// the tests of this class share the current folder, so xunit runs them one at a time.
    /// </summary>
    public class SupportTests : IDisposable
    {
        readonly string previous = Environment.CurrentDirectory;
        readonly string site = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string documents;

        /// <summary>
        /// Makes site/programme current, holding copies of the stylesheets, so the program's
        /// ..\documents and ..\index.htm paths land inside site.
        /// </summary>
        public SupportTests()
        {
            documents = Path.Combine(site, "documents");
            string programme = Path.Combine(site, "programme");
            Directory.CreateDirectory(Path.Combine(documents, "cours", "tp"));
            Directory.CreateDirectory(programme);
            foreach (string xsl in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.xsl"))
                File.Copy(xsl, Path.Combine(programme, Path.GetFileName(xsl)));
            foreach (string name in new[] { "a.pdf", "cours/b.odt", "cours/tp/c.txt" })
                File.WriteAllText(Path.Combine(documents, name), name);
            Environment.CurrentDirectory = programme;
        }

        public void Dispose()
        {
            // The current folder is set back first, so site is no longer in use when it is
            // deleted.
            Environment.CurrentDirectory = previous;
            Directory.Delete(site, true);
        }

        static void Run(params string[] args)
        {
            typeof(Support_pedagogique_numerique.Config).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        string Read(string name)
        {
            return File.ReadAllText(Path.Combine(site, name));
        }

        string[] Documents()
        {
            // Paths relative to documents, sorted ordinally so a file comes just before its
            // record, as a.pdf before a.pdf.dc.
            return Directory.GetFiles(documents, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(documents.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void GenerationWritesTheRecordsTheDocBookAndTheIndexesOfEveryDocument()
        {
            // A fixed last-write time lets the record's dc:date and the page entry be matched
            // exactly.
            File.SetLastWriteTime(Path.Combine(documents, "cours/b.odt"), new DateTime(2020, 1, 2, 3, 4, 5));
            Run();
            // One record beside each document, plus the two DocBook files; index.htm goes one
            // level up, in site.
            Assert.Equal(new[] { "a.pdf", "a.pdf.dc", "cours/b.odt", "cours/b.odt.dc", "cours/tp/c.txt",
                "cours/tp/c.txt.dc", "documents.docbook", "index.docbook" }, Documents());
            Assert.Contains("<dc:title>b.odt</dc:title>", Read("documents/cours/b.odt.dc"));
            Assert.Contains("<dc:date>2020-01-02T03:04:05</dc:date>", Read("documents/cours/b.odt.dc"));
            string docbook = Read("documents/documents.docbook");
            string index = Read("documents/index.docbook");
            string htm = Read("index.htm");
            foreach (string lien in new[] { "documents/a.pdf", "documents/cours/b.odt", "documents/cours/tp/c.txt" })
            {
                Assert.Contains("url=\"" + lien + "\"", docbook);
                Assert.Contains("url=\"" + lien + "\"", index);
                Assert.Contains("href=\"" + lien + "\"", htm);
            }
            Assert.Contains("<title>tp</title>", docbook);
            Assert.Contains(">b.odt</a> 2020-01-02T03:04:05", htm);
        }

        [Fact]
        public void AnEditedTitleSurvivesAndTheRecordOfARemovedDocumentIsDeleted()
        {
            Run();
            string record = Path.Combine(documents, "cours/tp/c.txt.dc");
            // The second run must keep the edited title and drop a.pdf.dc, now without its
            // document.
            File.WriteAllText(record, File.ReadAllText(record).Replace(">c.txt<", ">0 Introduction<"));
            File.Delete(Path.Combine(documents, "a.pdf"));
            Run();
            Assert.Equal(new[] { "cours/b.odt", "cours/b.odt.dc", "cours/tp/c.txt", "cours/tp/c.txt.dc",
                "documents.docbook", "index.docbook" }, Documents());
            string htm = Read("index.htm");
            Assert.Contains(">0 Introduction</a>", htm);
            Assert.True(htm.IndexOf("0 Introduction") < htm.IndexOf("b.odt"), "entries in order of title");
            Assert.DoesNotContain("a.pdf", htm);
        }

        [Fact]
        public void IndexRebuildsThePageFromTheEditedIndexDocBook()
        {
            Run();
            string index = Path.Combine(documents, "index.docbook");
            // Only index.docbook holds Biologie, so the page can show it only if rebuilt from that
            // file.
            File.WriteAllText(index, File.ReadAllText(index).Replace(">b.odt<", ">Biologie<"));
            Run("index");
            Assert.Contains(">Biologie</a>", Read("index.htm"));
        }

        [Fact]
        public void PurgeDeletesTheDocumentsFilesEndingWithTheSuffix()
        {
            // Purge must remove records at both depths and leave every document.
            File.WriteAllText(Path.Combine(documents, "a.pdf.dc"), "");
            File.WriteAllText(Path.Combine(documents, "cours/tp/c.txt.dc"), "");
            Run("purge", ".dc");
            Assert.Equal(new[] { "a.pdf", "cours/b.odt", "cours/tp/c.txt" }, Documents());
        }
    }
}
