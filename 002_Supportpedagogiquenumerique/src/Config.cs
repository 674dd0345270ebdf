/*
 * Stylesheet names and index output paths, the paths relative to the program's current folder.
 */
namespace Support_pedagogique_numerique
{
    class Config
    {
        public const string dcgen_xsl = "dcgen.xsl";
        public const string docbookgen_xsl = "docbookgen.xsl";
        public const string index_docbook = "..\\documents\\index.docbook";
        public const string index_htm = "..\\index.htm";
    }
}
