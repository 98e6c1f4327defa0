/*
 * Checks that an external script, run through sh on a temporary directory, combines three seeded
 * page bodies into one sppk.ps and a three-page PDF, comparing the output line by line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace dorranex
{
    public class LetterTests
    {
        [Fact]
        public void StartWritesThreePageLetterAndPdf()
        {
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // ps ends in a slash because later paths are built by plain string concatenation.
            string ps = Path.Combine(dir, "C:/xampp/htdocs/dorranex/PostScript/");
            Directory.CreateDirectory(ps + "tmp_jdoe");
            for (int p = 1; p <= 3; p++)
            {
                File.WriteAllText(ps + "tmp_jdoe/sppk.0" + p + ".jdoe", "200 700 moveto (test page " + p + ") show\n");
            }

            Process run = Process.Start(new ProcessStartInfo("sh", "\"" + repo + "/stubs/run\" \"" + dir + "\"") { UseShellExecute = false });
            // The script gets two minutes to exit.
            Assert.True(run.WaitForExit(120000));

            string[] header = File.ReadAllLines(repo + "/PostScript/_01FormulirAplikasiKredit/header.ps");
            // For each page 1 to 3: the shared header, then that page's seeded body, then its
            // label.
            var expected = Enumerable.Range(1, 3).SelectMany(p => header
                .Concat(File.ReadAllLines(ps + "tmp_jdoe/sppk.0" + p + ".jdoe"))
                .Concat(File.ReadAllLines(repo + "/PostScript/_sppk/label.0" + p + ".ps")));
            Assert.Equal(expected, File.ReadAllLines(ps + "sppk.ps"));
            string pdf = File.ReadAllText(ps + "sppk.pdf");
            Assert.StartsWith("%PDF", pdf);
            // The \b stops "/Type /Pages" from counting.
            Assert.Equal(3, Regex.Matches(pdf, @"/Type\s*/Page\b").Count);
            // Runs only if every assertion passed.
            Directory.Delete(dir, true);
        }
    }
}
