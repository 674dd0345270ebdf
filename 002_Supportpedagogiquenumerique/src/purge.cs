/*
 * Recursively deletes files whose full path ends with the given extension. For example, ".dc"
 * removes "a.dc" in every subfolder.
 */
using System;
using System.IO;

namespace Support_pedagogique_numerique
{
    class Purge
    {
        public static void DirPurge(string targetDirectory, string extension)
        {
            try
            {
                string[] fileEntries = Directory.GetFiles(targetDirectory);
                foreach (string fileName in fileEntries)
                    if (fileName.EndsWith(extension))
                        File.Delete(fileName);
                string[] subdirEntries = Directory.GetDirectories(targetDirectory);
                foreach (string subdir in subdirEntries)
                    DirPurge(subdir, extension);
            }
            catch (Exception)
            {
                // A failure skips the remaining files and subfolders of this level only; a parent
                // call's loop continues with its next subfolder.
                System.Windows.Forms.MessageBox.Show("Erreur d'écriture lors de la purge des documents " + extension);
            }
        }
    }
}
