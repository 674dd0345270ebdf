using System;

namespace Support_pedagogique_numerique
{
    class Program
    {
        /// <summary>
        /// No argument: DC records, DocBook of the tree, then the indexes; "index": the HTML index
        /// alone; "purge SUFFIX": deletes the documents' files ending with SUFFIX.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                DocumentGenerator.genererDc();
                DocumentGenerator.genererDocBook();
                DocumentGenerator.genererIndexDocBook();
            }
            else if (args[0] == "index")
                IndexRegenerator.regenerer();
            else if (args[0] == "purge")
                Purge.DirPurge("..\\documents", args[1]);
        }
    }
}
