/*
 * Recursively deletes files whose paths end with a given suffix under a given directory, printing
 * exceptions instead of crashing.
 */
using System;
using System.IO;
namespace obvotia
{
	class DirPurgeClass
	{
		public static void DirPurge(string targetDirectory, string extension)
		{
			try 
			{
				string[] files = Directory.GetFiles(targetDirectory);
				// EndsWith checks the whole path, so suffix txt also matches notetxt.
				foreach (string file in files) if (file.EndsWith(extension)) File.Delete(file);
				string[] dirs = Directory.GetDirectories(targetDirectory);
				// Each recursive call catches its own exceptions, so a failing subdirectory
				// doesn't stop its siblings.
				foreach (string dir in dirs) DirPurge(dir, extension);
			} 
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}		
		
		[STAThread]
		static void Main(string[] args)
		{			
			try
			{
				// Fewer than two arguments throws here, and the error is printed before waiting
				// for Enter.
				DirPurge(args[0], args[1]);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				Console.ReadLine();
			}
		}
	}	
}
