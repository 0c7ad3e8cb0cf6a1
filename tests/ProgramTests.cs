/*
 * These tests write GB2312-encoded files into a random temp folder, run the built tool's Main in a
 * fresh AppDomain based in that folder, and read back the .sql scripts it produces. Each test
 * instance gets its own folder, and Dispose deletes it recursively.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace WMS_SqlProcedure_Create.Tests
{
    public class ProgramTests : IDisposable
    {
        static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");
        // What Main writes after each file's text: WriteLine's newline, three CRLFs, WriteLine's newline.
        static readonly string Separator = Environment.NewLine + "\r\n\r\n\r\n" + Environment.NewLine;

        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        void Write(string name, string text)
        {
            // Creating the parent directory also creates the test folder on the first write and
            // builds nested paths such as In/Deep.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, name)));
            File.WriteAllText(Path.Combine(folder, name), text, Gb2312);
        }

        // Copies the built exe into the folder and runs its Main with that folder as base directory.
        void Run()
        {
            string exe = Path.Combine(folder, "WMS_SqlProcedure_Create.exe");
            // The tool must sit in the folder itself, because it resolves everything from its own
            // base directory.
            File.Copy(typeof(VelteLor.returnValue).Assembly.Location, exe);
            AppDomain domain = AppDomain.CreateDomain("tool", null, new AppDomainSetup { ApplicationBase = folder });
            // The finally block unloads the domain even when Main throws.
            try { domain.ExecuteAssembly(exe); }
            finally { AppDomain.Unload(domain); }
        }

        public void Dispose() => Directory.Delete(folder, true);

        string Read(string name) => File.ReadAllText(Path.Combine(folder, name), Gb2312);

        [Fact]
        public void FolderDbFilesMergeIntoPubScript()
        {
            Write("p1.DB", "\r\n  CREATE PROC p1 -- 入库单\r\n\r\n  AS SELECT 1  \r\n\r\n");
            Write("p2.DB", "CREATE PROC p2\n\nGO\n");
            Write("notes.txt", "not a procedure");
            Run();
            string script = Read("WMS_Pub_SqlProcedure.sql");
            // The text is trimmed at both ends, empty lines are dropped, and LF becomes CRLF;
            // notes.txt adds nothing.
            string p1 = "CREATE PROC p1 -- 入库单\r\n  AS SELECT 1" + Separator;
            string p2 = "CREATE PROC p2\r\nGO" + Separator;
            // File order is not fixed, so either concatenation passes.
            Assert.True(script == p1 + p2 || script == p2 + p1, script);
        }

        [Fact]
        public void SubfolderDbFilesMergeIntoFolderScriptBesideTool()
        {
            Write("In/in1.DB", "CREATE PROC in1");
            Write("In/Deep/deep.DB", "CREATE PROC deep");
            Run();
            // Only the direct children of In count, so deep.DB is absent.
            Assert.Equal("CREATE PROC in1" + Separator, Read("WMS_In_SqlProcedure.sql"));
            Assert.False(File.Exists(Path.Combine(folder, "In", "WMS_In_SqlProcedure.sql")));
            // The root holds no .DB files, yet the pub script is still written, empty.
            Assert.Equal("", Read("WMS_Pub_SqlProcedure.sql"));
        }
    }
}
