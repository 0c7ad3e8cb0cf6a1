/*
 * Merges SQL scripts stored as .DB files into combined .sql files in the program's base directory,
 * reading and writing both as GB2312. The base directory's own .DB files go into
 * WMS_Pub_SqlProcedure.sql. Each direct subdirectory gets its own WMS_<dirname>_SqlProcedure.sql,
 * also written in the base directory. Deeper subdirectories are never scanned.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;

namespace WMS_SqlProcedure_Create
{
    class Program
    {
        static void Main(string[] args)
        {
            DirectoryInfo rootDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

            //当前第一层语句保存
            string filename = "WMS_Pub_SqlProcedure.sql";

            // Any earlier output is removed first, so the file holds only this run's content.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\" + filename))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"\" + filename);
            }
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"\" + filename, FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                {
                    foreach (FileInfo f in rootDir.GetFiles("*.DB"))
                    {
                        // Skips any input whose full path contains the output file's name.
                        if (!f.FullName.Contains(filename))
                        {
                            StreamReader sr = new StreamReader(f.FullName, Encoding.GetEncoding("GB2312"));
                            string line = "";
                            string content = "";
                            while (line != null)
                            {
                                line = sr.ReadLine();

                                // Only truly empty lines are dropped; whitespace-only lines are
                                // kept.
                                if (line != null && !line.Equals(""))
                                {
                                    content += line + "\r\n";
                                }
                            }
                            sr.Close();
                            // Trim strips the final "\r\n" and any outer whitespace, so lines "A",
                            // "", "B" are written as "A\r\nB" plus one line break.
                            sw.WriteLine(content.Trim());
                            // Separates consecutive scripts with three line breaks, plus
                            // WriteLine's own.
                            sw.WriteLine("\r\n\r\n\r\n");
                            // Pauses 100 ms after each input file.
                            Thread.Sleep(100);
                        }
                    }
                }
            }

            foreach (DirectoryInfo dir in rootDir.GetDirectories())
            {
                // Reuses filename, so the skip check below compares against this directory's
                // output name.
                filename = "WMS_" + dir.Name + @"_SqlProcedure.sql";

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\" + filename))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"\" + filename);
                }
                using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"\" + filename, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                    {
                        // Only .DB files directly inside this subdirectory are read, in whatever
                        // order GetFiles returns them.
                        foreach (FileInfo f in dir.GetFiles("*.DB"))
                        {
                            if (!f.FullName.Contains(filename))
                            {
                                StreamReader sr = new StreamReader(f.FullName, Encoding.GetEncoding("GB2312"));
                                string line = "";
                                string content = "";
                                while (line != null)
                                {
                                    line = sr.ReadLine();

                                    if (line != null && !line.Equals(""))
                                    {
                                        content += line + "\r\n";
                                    }
                                }
                                sr.Close();
                                sw.WriteLine(content.Trim());
                                sw.WriteLine("\r\n\r\n\r\n");
                                Thread.Sleep(100);
                            }
                        }
                    }
                }
            }
        }
    }
}
