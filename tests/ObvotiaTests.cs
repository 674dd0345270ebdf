/*
 * Runs the obvotia program's entry point with a folder and a suffix, checking deletion at every
 * depth and the behaviour when only one argument is given.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace tests
{
    public class ObvotiaTests
    {
        static void Run(params string[] args)
        {
            // Invoke takes the parameter list, so the args array goes in as Main's only argument.
            typeof(obvotia.DirPurgeClass).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void PurgeDeletesTheSuffixInEverySubfolderCaseSensitively()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            // Three .bak files at three depths, plus z.BAK, which differs only by case, and a .txt
            // that must stay.
            foreach (string name in new[] { "x.bak", "a/y.bak", "a/b/z.bak", "a/b/z.BAK", "a/keep.txt" })
                File.WriteAllText(Path.Combine(dir, name), "");
            Run(dir, ".bak");
            string[] left = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            Directory.Delete(dir, true);
            Assert.Equal(new[] { "a/b/z.BAK", "a/keep.txt" }, left);
        }

        [Fact]
        public void FewerThanTwoArgumentsPrintsTheExceptionAndWaitsForALine()
        {
            TextWriter output = Console.Out;
            TextReader input = Console.In;
            StringWriter printed = new StringWriter();
            // An empty line then rest: reading exactly one line leaves rest unread.
            StringReader typed = new StringReader("\nrest");
            Console.SetOut(printed);
            Console.SetIn(typed);
            // Console is restored in finally so a failing run can't leave later tests writing into
            // these buffers.
            try { Run("only"); }
            finally { Console.SetOut(output); Console.SetIn(input); }
            Assert.Contains("IndexOutOfRangeException", printed.ToString());
            Assert.Equal("rest", typed.ReadToEnd());
        }
    }
}
