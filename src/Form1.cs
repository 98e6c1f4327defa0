/* System Library + Frameworks */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace dorranex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Only ObjStreamReader fills these lists, always by appending, and ObjStreamWriter only
        /// reads them, so the reader has to run before the writer. The label and page data lists
        /// are paired by their number 1 to 3.
        /// </summary>
        public static List<string> header = new List<string>();
        public static List<string> label1 = new List<string>();
        public static List<string> label2 = new List<string>();
        public static List<string> label3 = new List<string>();
        public static List<string> pageData1 = new List<string>();
        public static List<string> pageData2 = new List<string>();
        public static List<string> pageData3 = new List<string>();
        public static string b = "";

        /// <summary>
        /// outputPath is where sppk.ps, sppk.bat and sppk.pdf live, headerPath holds the header,
        /// pageDataPath the page data files and labelPath the label fragments. Windows file APIs
        /// accept the forward slashes.
        /// </summary>
        private string outputPath = "C:/xampp/htdocs/dorranex/PostScript/";
        /// <summary>
        /// Each path ends in a slash because the file names are joined to it by plain string
        /// concatenation. For example, headerPath + "header.ps" becomes the full path of the header
        /// file.
        /// </summary>
        private string headerPath = "C:/xampp/htdocs/dorranex/PostScript/_01FormulirAplikasiKredit/";
        private string pageDataPath = "C:/xampp/htdocs/dorranex/PostScript/tmp_jdoe/";
        private string labelPath = "C:/xampp/htdocs/dorranex/PostScript/_sppk/";
        public Form1()
        {   
            // InitializeComponent only sets the form's size and text and hooks Form1_Load. All
            // reading, writing and converting starts from that handler.
            InitializeComponent();
        }
        /// <summary>
        /// Reads the header, three label fragments and three page data files line by line into the
        /// static lists. It returns true only when all six files were opened and read to the end.
        /// </summary>
        public bool ObjStreamReader()
        {
            // A single try covers all six reads. If one file fails, the later files are skipped
            // and false is returned, so Form1_Load closes after the message boxes without
            // writing the letter or running the batch.
            try
            {
                // ReadLine drops each line ending, whether \n, \r\n or \r. The writer puts one
                // back with WriteLine, so sppk.ps gets the platform newline after every line.
                using (System.IO.StreamReader sReader = new System.IO.StreamReader(headerPath + @"header.ps"))
                {
                    String line = "";
                    while ((line = sReader.ReadLine()) != null)
                    {
                        header.Add(line);
                    }
                }
                using (System.IO.StreamReader sReader = new System.IO.StreamReader(labelPath + @"label.01.ps"))
                {
                    String line = "";
                    while ((line = sReader.ReadLine()) != null)
                    {
                        label1.Add(line);
                    }
                }
                using (System.IO.StreamReader sReader = new System.IO.StreamReader(pageDataPath + @"sppk.01.jdoe"))
                {
                    String line = "";
                    while ((line = sReader.ReadLine()) != null)
                    {
                        pageData1.Add(line);
                    }
                }


                using (System.IO.StreamReader sReader2 = new System.IO.StreamReader(labelPath + @"label.02.ps"))
                {
                    String line2 = "";
                    while ((line2 = sReader2.ReadLine()) != null)
                    {
                        label2.Add(line2);
                    }
                }
                using (System.IO.StreamReader sReader2 = new System.IO.StreamReader(pageDataPath + @"sppk.02.jdoe"))
                {
                    String line2 = "";
                    while ((line2 = sReader2.ReadLine()) != null)
                    {
                        pageData2.Add(line2);
                    }
                }


                using (System.IO.StreamReader sReader3 = new System.IO.StreamReader(labelPath + @"label.03.ps"))
                {
                    String line3 = "";
                    while ((line3 = sReader3.ReadLine()) != null)
                    {
                        label3.Add(line3);
                    }
                }
                using (System.IO.StreamReader sReader3 = new System.IO.StreamReader(pageDataPath + @"sppk.03.jdoe"))
                {
                    String line3 = "";
                    while ((line3 = sReader3.ReadLine()) != null)
                    {
                        pageData3.Add(line3);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The second box shows the exception text. For a missing file this is a
                // FileNotFoundException message that names the path that failed.
                MessageBox.Show("The file could not be read:");
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Builds sppk.ps from the lists filled by ObjStreamReader, then writes sppk.bat holding a
        /// single Ghostscript command that turns sppk.ps into sppk.pdf. Exceptions are shown in
        /// message boxes and not passed on to the caller.
        /// </summary>
        public void ObjStreamWriter()
        {
            try
            {
                // This StreamWriter constructor overwrites any existing sppk.ps instead of
                // appending. Because the header is written three times, a 40-line header puts 120
                // header lines in the file, plus every page data and label line.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(outputPath + @"sppk.ps"))
                {
                    // The letter is three pages, in order 1, 2, 3. Each page is written as the
                    // full header, then its page data lines, then its label fragment, so
                    // the header repeats before every page.
                    for (int x = 0; x < header.Count; x++)
                    {
                        sw.WriteLine(header.ElementAt(x));
                    }
                    for (int x = 0; x < pageData1.Count; x++)
                    {
                        sw.WriteLine(pageData1.ElementAt(x));
                    }
                    for (int x = 0; x < label1.Count; x++)
                    {
                        sw.WriteLine(label1.ElementAt(x));
                    }

                    for (int x = 0; x < header.Count; x++)
                    {
                        sw.WriteLine(header.ElementAt(x));
                    }
                    for (int x = 0; x < pageData2.Count; x++)
                    {
                        sw.WriteLine(pageData2.ElementAt(x));
                    }
                    for (int x = 0; x < label2.Count; x++)
                    {
                        sw.WriteLine(label2.ElementAt(x));
                    }


                    for (int x = 0; x < header.Count; x++)
                    {
                        sw.WriteLine(header.ElementAt(x));
                    }
                    for (int x = 0; x < pageData3.Count; x++)
                    {
                        sw.WriteLine(pageData3.ElementAt(x));
                    }
                    for (int x = 0; x < label3.Count; x++)
                    {
                        sw.WriteLine(label3.ElementAt(x));
                    }
                }
                // The batch file is rewritten on every run, so its command always matches the
                // paths given here.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(outputPath + @"sppk.bat"))
                {
                    // This runs Ghostscript's console program with the pdfwrite device. -I adds
                    // the gs folder to its search path, -q silences its messages, and -dBATCH with
                    // -dNOPAUSE make it exit after sppk.ps without waiting for input.
                    // -sOwnerPassword sets the PDF owner password.
                    sw.WriteLine("c:\\xampp\\htdocs\\dorranex\\PostScript\\gs\\gswin32c.exe -Ic:/xampp/htdocs/dorranex/Postscript/gs/ -dBATCH -q -dNOPAUSE -sDEVICE=pdfwrite -sOwnerPassword=OWNER_PASSWORD_PLACEHOLDER   -sOutputFile=C:/xampp/htdocs/dorranex/PostScript/sppk.pdf C:/xampp/htdocs/dorranex/PostScript/sppk.ps");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The file could not be read:");
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Runs the whole job once as the form loads: read the six source files, write sppk.ps and
        /// sppk.bat, run the batch file, then dispose the form.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (!ObjStreamReader())
            {
                // If reading failed, the form is disposed before anything is written, so no old
                // sppk.bat is run.
                Dispose();
                return;
            }
            ObjStreamWriter();
            Process proc = new Process();
            // Redirecting standard output requires UseShellExecute to be false, or Start throws.
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.FileName = "c:\\xampp\\htdocs\\dorranex\\PostScript\\sppk.bat";
            proc.StartInfo.Arguments = "";
            proc.StartInfo.RedirectStandardOutput = true;
            proc.Start();
            // This blocks the UI thread until the batch file and Ghostscript have exited, so
            // sppk.pdf is finished before the form is disposed.
            proc.WaitForExit();
            proc.Dispose();
            // Disposing the form from its own Load handler ends it once the conversion is done.
            Dispose();
        }
    }
}
