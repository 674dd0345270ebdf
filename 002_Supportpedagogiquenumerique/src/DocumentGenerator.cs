/*
 * Builds generated documents from the ..\documents tree. DirContent mirrors that tree as nested
 * Folder and File elements, and an XSL stylesheet turns the tree into a Changes list. Each File
 * entry marked write is saved to its path, and each one marked delete is removed. genererDc and
 * genererDocBook differ only in the stylesheet they load and their error text. genererIndexDocBook
 * instead transforms documents.docbook into an index file and then into an HTML page.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Support_pedagogique_numerique
{
    class DocumentGenerator
    {
        
        /// <summary>
        /// Appends to targetNode one File element per file, then one Folder element per
        /// subdirectory, filled recursively, so files always come before folders at each level.
        /// </summary>
        public static void DirContent(XmlNode targetNode, string targetDirectory)
        {
            // Skips the directory path plus its separator, so names are relative to this
            // directory. For example, "..\documents" is 12 characters, giving 13, and
            // "..\documents\a.xml" becomes "a.xml"; each recursive call recomputes this for its
            // own subdir.
            int destLength = targetDirectory.Length + 1;
            try
            {
                string[] fileEntries = Directory.GetFiles(targetDirectory);
                foreach (string fileName in fileEntries)
                {
                    XmlElement file = targetNode.OwnerDocument.CreateElement("File");
                    file.SetAttribute("name", fileName.Substring(destLength));
                    try
                    {
                        FileInfo fileinf = new FileInfo(fileName);
                        // date.created takes whichever of creation and last-write time is earlier;
                        // both dates use the sortable "s" format, such as 2001-02-03T04:05:06.
                        if (fileinf.CreationTime < fileinf.LastWriteTime)
                            file.SetAttribute("date.created", fileinf.CreationTime.ToString("s"));
                        else
                            file.SetAttribute("date.created", fileinf.LastWriteTime.ToString("s"));
                        file.SetAttribute("date.modified", fileinf.LastWriteTime.ToString("s"));
                        // Reached only if reading the dates succeeded, so a file that throws is
                        // left out of the tree.
                        targetNode.AppendChild(file);
                    }
                    catch (Exception)
                    {
                        // Reports the file and moves on to the next one; the walk carries on.
                        System.Windows.Forms.MessageBox.Show("nom trop long : " + fileName);
                    }
                }
                string[] subdirEntries = Directory.GetDirectories(targetDirectory);
                foreach (string subdir in subdirEntries)
                {
                    XmlElement folder = targetNode.OwnerDocument.CreateElement("Folder");
                    folder.SetAttribute("name", subdir.Substring(destLength));
                    // The folder is filled before it is attached, so it joins the tree already
                    // complete.
                    DirContent(folder, subdir);
                    targetNode.AppendChild(folder);
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show("Exception lors de la génération des fichiers DocBook : " + err.ToString());
                // A failure listing a directory ends the whole process with exit code 1, so the
                // callers' own catch blocks never see it.
                System.Windows.Forms.Application.Exit();
                Environment.Exit(1);
            }
        }

        public static void genererDc()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootFolder = doc.CreateElement("Folder");
                rootFolder.SetAttribute("name", "documents");
                rootFolder.SetAttribute("path", "..\\documents");
                // The tree is built on a detached element and then made the document root.
                DirContent(rootFolder, "..\\documents");
                doc.AppendChild(rootFolder);
                System.Xml.XPath.XPathNavigator nav = rootFolder.CreateNavigator();
                XslTransform xsl = new XslTransform();
                xsl.Load(Config.dcgen_xsl);
                StringWriter sw = new StringWriter();
                // The stylesheet output goes into a string, which then replaces the whole content
                // of doc, so doc is reused for the Changes result.
                xsl.Transform(nav, null, sw, new XmlUrlResolver());
                doc.LoadXml(sw.ToString());

                // Expects output shaped like Changes/File with action and path attributes, where a
                // write entry holds the content to save as its first child.
                foreach (XmlElement file in doc.SelectNodes("/Changes/File[@action='write']"))
                {
                    // A null encoding writes UTF-8, and writing a single element adds no XML
                    // declaration.
                    XmlTextWriter tw = new XmlTextWriter(file.GetAttribute("path"), null);
                    tw.Formatting = Formatting.Indented;
                    file.FirstChild.WriteTo(tw);
                    tw.Flush();
                    tw.Close();
                    // Reads the file back and rewrites it with a UTF-8 declaration line placed
                    // first.
                    StreamReader sr = new StreamReader(file.GetAttribute("path"));
                    string content = sr.ReadToEnd();
                    sr.Close();
                    StreamWriter sw2 = new StreamWriter(file.GetAttribute("path"));
                    sw2.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    sw2.Write(content);
                    sw2.Flush();
                    sw2.Close();
                }
                // Deletes run only after every write has finished.
                foreach (XmlElement file in doc.SelectNodes("/Changes/File[@action='delete']"))
                {
                    File.Delete(file.GetAttribute("path"));
                }
            }
            catch (Exception err)
            {
                // Unlike DirContent, this path closes the application without calling
                // Environment.Exit.
                System.Windows.Forms.MessageBox.Show("Exception lors de la génération des fichiers DC : " + err.ToString());
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Same steps as genererDc, but the Changes list comes from the stylesheet loaded from
        /// Config.docbookgen_xsl.
        /// </summary>
        public static void genererDocBook()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootFolder = doc.CreateElement("Folder");
                rootFolder.SetAttribute("name", "documents");
                rootFolder.SetAttribute("path", "..\\documents");
                DirContent(rootFolder, "..\\documents");
                doc.AppendChild(rootFolder);
                System.Xml.XPath.XPathNavigator nav = rootFolder.CreateNavigator();
                XslTransform xsl = new XslTransform();
                xsl.Load(Config.docbookgen_xsl);
                StringWriter sw = new StringWriter();
                xsl.Transform(nav, null, sw, new XmlUrlResolver());
                doc.LoadXml(sw.ToString());

                foreach (XmlElement file in doc.SelectNodes("/Changes/File[@action='write']"))
                {
                    XmlTextWriter tw = new XmlTextWriter(file.GetAttribute("path"), null);
                    tw.Formatting = Formatting.Indented;
                    file.FirstChild.WriteTo(tw);
                    tw.Flush();
                    tw.Close();
                    StreamReader sr = new StreamReader(file.GetAttribute("path"));
                    string content = sr.ReadToEnd();
                    sr.Close();
                    StreamWriter sw2 = new StreamWriter(file.GetAttribute("path"));
                    sw2.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    sw2.Write(content);
                    sw2.Flush();
                    sw2.Close();
                }
                foreach (XmlElement file in doc.SelectNodes("/Changes/File[@action='delete']"))
                {
                    File.Delete(file.GetAttribute("path"));
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show("Exception lors de la génération des fichiers DocBook : " + err.ToString());
                System.Windows.Forms.Application.Exit();
            }
        }

        public static void genererIndexDocBook()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Reads ..\documents\documents.docbook, so that file must already exist; otherwise
                // the catch below reports the error.
                doc.Load("..\\documents\\documents.docbook");
                System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();
                XslTransform xsl = new XslTransform();
                xsl.Load("docbookindex.xsl");
                StringWriter sw = new StringWriter();
                xsl.Transform(nav, null, sw, new XmlUrlResolver());
                // doc now holds the index built by docbookindex.xsl.
                doc.LoadXml(sw.ToString());
                XmlTextWriter tw = new XmlTextWriter(Config.index_docbook, null);
                tw.Formatting = Formatting.Indented;
                doc.WriteTo(tw);
                tw.Flush();
                tw.Close();
                
                StreamReader sr = new StreamReader(Config.index_docbook);
                string content = sr.ReadToEnd();
                sr.Close();
                StreamWriter sw2 = new StreamWriter(Config.index_docbook);
                // Swaps any "utf-16" text in the saved file for "UTF-8", such as an encoding label
                // carried over from the string-based transform.
                sw2.Write(content.Replace("utf-16", "UTF-8"));
                sw2.Flush();
                sw2.Close();

                // Builds the HTML page from the in-memory index, not from the file just rewritten.
                nav = doc.CreateNavigator();
                xsl = new XslTransform();
                xsl.Load("htmlindex.xsl");
                StreamWriter sw3 = new StreamWriter(Config.index_htm);
                xsl.Transform(nav, null, sw3, new XmlUrlResolver());
                sw3.Flush();
                sw3.Close();
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show("Exception lors de la génération du fichier index DocBook : " + err.ToString());
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
