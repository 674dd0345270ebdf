/*
 * Rebuilds the HTML index page from the saved DocBook index file alone, using htmlindex.xsl. This
 * repeats the last step of genererIndexDocBook without regenerating the index. Any failure shows a
 * message and closes the application.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Support_pedagogique_numerique
{
    class IndexRegenerator
    {
        public static void regenerer()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Config.index_docbook);
                System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();
                XslTransform xsl = new XslTransform();
                xsl.Load("htmlindex.xsl");
                StreamWriter sw = new StreamWriter(Config.index_htm);
                xsl.Transform(nav, null, sw, new XmlUrlResolver());
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Erreur lors de la création du fichier index.htm");
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
