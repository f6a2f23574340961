// Stand-in for the outside RINEX converter that RinexTool carries as its resources RinexSLX2Mobile
// and RinexSLX3Mobile. That converter can't be had; this program reads the arguments the way
// RinexDB builds them and hands the conversion on to convbin, from Debian's package rtklib.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace RinexSLX
{
    static class Program
    {
#if RINEX3
        const string RinexVersion = "3.03";
#else
        const string RinexVersion = "2.11";
#endif

        static int Main(string[] args)
        {
            List<string> convbin = new List<string> { "-r", "hemis", "-v", RinexVersion };
            List<string> files = new List<string>();
            string summaryFile = null;

            foreach (string arg in args)
            {
                if (arg.StartsWith("-N"))
                {
                    convbin.Add("-ti");
                    convbin.Add(arg.Substring(2));
                }
                else if (arg.StartsWith("-L"))
                {
                    convbin.AddRange(Position(arg.Substring(2).Split(',')));
                }
                else if (arg.StartsWith("-H"))
                {
                    convbin.AddRange(Header(LocalPath(arg.Substring(2))));
                }
                else if (arg.StartsWith("-S"))
                {
                    summaryFile = LocalPath(arg.Substring(2));
                }
                else if (arg == "-IL1_ONLY" || arg == "-IL1L2")
                {
                    convbin.Add("-f");
                    convbin.Add(arg == "-IL1_ONLY" ? "1" : "2");
                }
                else if (!arg.StartsWith("-"))
                {
                    files.Add(LocalPath(arg));
                }
            }

            // The log, then the observation, navigation and optional GLONASS navigation files.
            convbin.AddRange(new[] { "-o", files[1], "-n", files[2] });
            if (files.Count > 3)
            {
                convbin.AddRange(new[] { "-g", files[3], "-ro", "-ENAGLO" });
            }
            convbin.Add(files[0]);

            // setpriv (util-linux) starts convbin so that it ends when this program is killed, as
            // RinexDB does on Cancel.
            StringBuilder quoted = new StringBuilder("--pdeathsig KILL convbin");
            foreach (string arg in convbin)
            {
                quoted.Append(" \"").Append(arg).Append('"');
            }
            Process process = new Process();
            process.StartInfo.FileName = "setpriv";
            process.StartInfo.Arguments = quoted.ToString();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.Start();
            string report = process.StandardError.ReadToEnd() + process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            if (summaryFile != null)
            {
                StringBuilder summary = new StringBuilder("RINEX " + RinexVersion + " from " + files[0] + "\r\nFiles written:\r\n");
                for (int i = 1; i < files.Count; i++)
                {
                    if (File.Exists(files[i]))
                        summary.Append(files[i]).Append("\r\n");
                }
                // convbin redraws its progress on one line with '\r': keep what the line ends as.
                foreach (string line in report.Replace("\r\n", "\n").Split('\n'))
                {
                    summary.Append(line.Substring(line.LastIndexOf('\r') + 1)).Append("\r\n");
                }
                File.WriteAllText(summaryFile, summary.ToString());
            }
            return process.ExitCode;
        }

        /// <summary>
        /// RinexDB's paths may use '\' between folders.
        /// </summary>
        static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Latitude and longitude in decimal degrees and height in metres, as WGS84 earth-centred
        /// X/Y/Z for convbin's -hp; nothing when a field is empty.
        /// </summary>
        static string[] Position(string[] fields)
        {
            if (fields.Length < 3 || fields[0] == "" || fields[1] == "" || fields[2] == "")
                return new string[0];

            double lat = double.Parse(fields[0], CultureInfo.InvariantCulture) * Math.PI / 180.0;
            double lon = double.Parse(fields[1], CultureInfo.InvariantCulture) * Math.PI / 180.0;
            double height = double.Parse(fields[2], CultureInfo.InvariantCulture);
            const double a = 6378137.0, f = 1.0 / 298.257223563;
            double e2 = f * (2.0 - f);
            double n = a / Math.Sqrt(1.0 - e2 * Math.Sin(lat) * Math.Sin(lat));
            double x = (n + height) * Math.Cos(lat) * Math.Cos(lon);
            double y = (n + height) * Math.Cos(lat) * Math.Sin(lon);
            double z = (n * (1.0 - e2) + height) * Math.Sin(lat);
            return new[] { "-hp", string.Format(CultureInfo.InvariantCulture, "{0:F4}/{1:F4}/{2:F4}", x, y, z) };
        }

        /// <summary>
        /// RinexDB's header lines: data in columns 1-60, in 20- or 40-column fields, the label from
        /// column 61.
        /// </summary>
        static List<string> Header(string headerFile)
        {
            List<string> options = new List<string>();
            foreach (string line in File.ReadAllLines(headerFile))
            {
                if (line.Length <= 60)
                    continue;
                string label = line.Substring(60).Trim();
                if (label == "MARKER NAME")
                    options.AddRange(new[] { "-hm", Field(line, 0, 60) });
                else if (label == "MARKER NUMBER")
                    options.AddRange(new[] { "-hn", Field(line, 0, 60) });
                else if (label == "OBSERVER / AGENCY")
                    options.AddRange(new[] { "-ho", Field(line, 0, 20) + "/" + Field(line, 20, 40) });
                else if (label == "REC # / TYPE / VERS")
                    options.AddRange(new[] { "-hr", Field(line, 0, 20) + "/" + Field(line, 20, 20) + "/" + Field(line, 40, 20) });
                else if (label == "ANT # / TYPE")
                    options.AddRange(new[] { "-ha", Field(line, 0, 20) + "/" + Field(line, 20, 40) });
                else if (label == "ANTENNA: DELTA H/E/N")
                    options.AddRange(new[] { "-hd", Field(line, 0, 20) + "/" + Field(line, 20, 20) + "/" + Field(line, 40, 20) });
            }
            return options;
        }

        static string Field(string line, int start, int length)
        {
            return line.Substring(start, length).Trim();
        }
    }
}
