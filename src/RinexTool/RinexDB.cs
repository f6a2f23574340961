/*
 * Holds the RINEX header fields and conversion settings as change-notifying properties, fills them
 * by scanning a receiver log, and runs an external converter over one or more logs. Assigning a
 * new BinaryFile calls ReadInBinaryFile, which splits the log into CRLF-terminated lines, hands
 * each to ProcessGPSData, and lets PostProcessGPSData derive firmware and receiver type.
 * StartRinexConversionProcess writes a header file, extracts an embedded converter executable to
 * the temp folder and starts one process per semicolon-separated input. The Exited handler appends
 * the converter's summary and clears RinexConverting, which the launch loop polls to run multiple
 * inputs one after another. Settings are saved to and loaded from XML by reflection over the
 * public string and bool properties.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;

namespace RinexTool
{
    /// <summary>
    /// Most string setters assign and raise PropertyChanged only when the new value differs from
    /// the stored one; SummaryFileContents, DataChanged, ConvertToRINEX2, SummaryFile and the
    /// ContainsBin flags assign without raising anything.
    /// </summary>
    public class RinexDB : INotifyPropertyChanged
    {
        #region custom events

        /// <summary>
        /// Raised with an exception message when the converter executable cannot be written or a
        /// process fails to start; Clear does not remove its subscribers, unlike the other two
        /// events.
        /// </summary>
        public delegate void RinexConversionErrorEventHandler(string ErrorMsg);
        public event RinexConversionErrorEventHandler RinexConversionError;

        /// <summary>
        /// Raised by the Exited handler only after the process for the last input has exited.
        /// </summary>
        public event EventHandler RinexConversionComplete;
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region variable declarations

        /// <summary>
        /// Copies nothing; it checks the event for subscribers and invokes it with the property
        /// name, so bindings refresh only the named property.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        // this instance attribute will receive the sole instance of the class
        private volatile static RinexDB instance;
        // this object is a "dummy object" that is used to synchronize the threads
        private static object syncRoot = new Object();

        // private data variables
        private string _AntDeltaEast;
        /// <summary>
        /// Backing fields for the notifying properties; the constructor's call to Clear gives them
        /// their defaults, except _summaryFileContents, which stays null until a conversion resets
        /// it.
        /// </summary>
        private string _AntDeltaHeight;
        private string _AntDeltaNorth;
        private string _AntSerialNumber;
        private string _AntType;
        private string _ApproxHeight;
        private string _ApproxLatitude;
        private string _ApproxLongitude;
        private string _BinaryFile;
        private string _CompanyName;
        private string _DataRate;
        private string _GlonassNavOutputFile;
        private string _L1L2Mode;
        private string _NavFile;
        private string _ObserverName;
        private string _ObsFile;
        private string _RxFirmware;
        private string _RxSerialNumber;
        private string _RxType;
        private string _SiteName;
        private string _SiteNumber;
        private string _summaryFileContents;

        /// <summary>
        /// Nothing in this class sets this true; WriteOutDbToXmlFile sets it false after saving.
        /// </summary>
        private bool _DataChanged;

        /// <summary>
        /// Holds only the most recently started process, so the Exited handler closes the current
        /// one and StopRinexConversionProcess can kill only that one.
        /// </summary>
        private Process RinexProcess;
        /// <summary>
        /// Empty until Clear sets it to RinexSLX.exe in the temp folder; the same path is written,
        /// launched and deleted.
        /// </summary>
        private string RinexToolLocation = "";

        /// <summary>
        /// Volatile because the Exited handler writes it on a thread-pool thread while the launch
        /// loop reads it on the caller's thread.
        /// </summary>
        public volatile bool RinexConverting;

        /// <summary>
        /// Set to the number of inputs and decremented just before each start; with three inputs it
        /// reads 2, 1 and 0 as they start, and because each start waits for the previous exit, only
        /// the third exit sees 0 and completes the run.
        /// </summary>
        private int iFilesRemaining;

        // Console Options
        // Data output
        public bool ConvertToRINEX2 { get; set; }

        /// <summary>
        /// Passed to the converter with -S and read back after each exit; Clear points it beside
        /// the executing assembly or, failing that, into the temp folder.
        /// </summary>
        public string SummaryFile { get; set; }

        /// <summary>
        /// Limits the GGA parse error dialog to one per instance; Clear does not reset it.
        /// </summary>
        private bool MessageBoxShown = false;

        /// <summary>
        /// Scratch values from $&gt;JAPP, $&gt;JI, $&gt;JT and $&gt;JVERSION records;
        /// ReadInBinaryFile empties them before each scan and PostProcessGPSData combines them into
        /// RxFirmware and RxType.
        /// </summary>
        private string rxappName = "";
        private string rxappVersion = "";
        private string jtType = "";
        private string jversonType = "";

        #endregion

        #region constructors and singelton instance
        /// <summary>
        /// Running Clear here applies every default and performs the summary-file write probe at
        /// construction.
        /// </summary>
        public RinexDB()
        {
            Clear();
        }

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once the instance exists, and
        /// the second test inside the lock stops two threads that both saw null from each creating
        /// one; the constructor is public, so other instances can still be made directly.
        /// </summary>
        public static RinexDB Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new RinexDB();
                    }
                }

                return instance;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Resets the instance to its defaults; the event handlers are dropped first, so none of
        /// the assignments below reach former subscribers.
        /// </summary>
        public void Clear()
        {
            // clear our event handlers
            this.PropertyChanged = null;
            this.RinexConversionComplete = null;

            //Header
            SiteName = "SITE";
            SiteNumber = "SITE#";
            ObserverName = "OBSERVER";
            CompanyName = "COMPANY";
            RxSerialNumber = "";
            RxType = "";
            RxFirmware = "";
            AntSerialNumber = "";
            AntType = "";
            ApproxLatitude = "";
            ApproxLongitude = "";
            ApproxHeight = "";

            //Antenna Information
            AntDeltaHeight = "0.000";
            AntDeltaEast = "0.000";
            AntDeltaNorth = "0.000";

            //Conversions Options
            DataRate = "1";
            // At construction _BinaryFile is null, so this assignment counts as a change and runs
            // ReadInBinaryFile(""), which finds no file and does nothing.
            BinaryFile = "";                //No previous file location/name
            ObsFile = "";                   //No default observational file (same location as BINARY_FILE with different extension)
            NavFile = "";                   //No default Navigation file (same location as BINARY_FILE with different extension)
            L1L2Mode = "";

            GlonassNavOutputFile = "";
            // Selects which embedded converter WriteOutRinexExecutible extracts.
            ConvertToRINEX2 = true;

            // Temp File location
            RinexToolLocation = Path.GetTempPath() + @"RinexSLX.exe";

            // The summary path is probed by writing a single blank line, which creates or
            // truncates the file.
            SummaryFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "rinex_summary.txt");

            // Only UnauthorizedAccessException switches the path to the temp folder; other IO
            // exceptions propagate out of Clear and so out of the constructor.
            try
            {
                StreamWriter writer = new StreamWriter(SummaryFile);
                writer.WriteLine("");
                writer.Flush();
                writer.Close();
            }
            catch (UnauthorizedAccessException e)
            {
                SummaryFile = Path.GetTempPath() + "rinex_summary.txt";
                SummaryFile = SummaryFile.Replace(@"file:\", "");
            }

            // Cleared so that a following StartRinexConversionProcess does not wait on a stale
            // flag.
            RinexConverting = false;
        }

        /// <summary>
        /// Writes the selected embedded converter byte by byte to RinexToolLocation, replacing any
        /// existing file; returns true on success, and on any exception raises RinexConversionError
        /// and returns false.
        /// </summary>
        private bool WriteOutRinexExecutible()
        {
            // Write out RinexConvert Tool
            try
            {
                FileStream ostrm;
                BinaryWriter writer;

                ostrm = new FileStream(RinexToolLocation, FileMode.Create);
                writer = new BinaryWriter(ostrm);

                if (ConvertToRINEX2)
                {
                    // Write out version 2
                    foreach (byte b in RinexTool.Properties.Resources.RinexSLX2Mobile)
                        writer.Write(b);
                }
                else
                {
                    // Write out version 3
                    foreach (byte b in RinexTool.Properties.Resources.RinexSLX3Mobile)
                        writer.Write(b);

                }
                // Closing the BinaryWriter also closes the FileStream beneath it, so the
                // executable is complete and unlocked before it is launched.
                writer.Close();

                return true;
            }
            catch (Exception ex)
            {
                OnRinexConversionError(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Forwards the message only when at least one handler is subscribed.
        /// </summary>
        private void OnRinexConversionError(string message)
        {
            // fire the event
            if (RinexConversionError != null)
            {
                RinexConversionError(message);
            }
        }

        /// <summary>
        /// Deletes the extracted converter if it exists; a failed delete is ignored, so the file
        /// can remain in the temp folder.
        /// </summary>
        private void RemoveRinexExecutible()
        {
            if (File.Exists(RinexToolLocation))
            {
                try
                {
                    File.Delete(RinexToolLocation);
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the caller's thread: probe the header path, extract the converter,
        /// write the header, build the shared options, then start one process per input, blocking
        /// between inputs until the previous one has exited.
        /// </summary>
        public void StartRinexConversionProcess()
        {
            //get executing assembly folder for Rinex Header file
            string fileHeader = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "rinex_header.txt");

            // Same write probe as for SummaryFile: if the application folder refuses access, the
            // header goes to the temp folder instead.
            try
            {
                //sometimes access to the application folder is not allowed, so create file the temp folder
                StreamWriter writerHeader = new StreamWriter(fileHeader);
                writerHeader.WriteLine("");
                writerHeader.Flush();
                writerHeader.Close();
            }
            catch (UnauthorizedAccessException e)
            {
                fileHeader = Path.GetTempPath() + "rinex_header.txt";
                fileHeader = fileHeader.Replace(@"file:\", "");
            }

            // If extraction fails the error event has already been raised, so no header is written
            // and no process starts.
            if (WriteOutRinexExecutible())
            {
                // One header, built from the current properties, is shared by every input in this
                // run.
                WriteOutRinexHeader(fileHeader, this);

                // Start the Process

                // open binary file
                // get rinex header -- needs header file for every data file
                // convert to rinex

                string sOptionExec = "";
                string sFileExec = "";

                //Set data rate
                try
                {
                    // DataRate is read as a rate and turned into an interval: "5" gives 1/5 and
                    // the option -N0.2; "0" divides to positive infinity, which raises nothing and
                    // is written as -NInfinity; text that does not parse throws and leaves out the
                    // option.
                    double dRate = Convert.ToDouble(DataRate, CultureInfo.InvariantCulture);
                    sOptionExec = "-N" + (1.0 / dRate).ToString(CultureInfo.InvariantCulture) + " ";
                }
                catch
                {
                    //else don't specify data rate
                    sOptionExec = "";
                }

                // The -L values are concatenated as stored, so empty position fields produce
                // "-L,,".
                sOptionExec += "-B -L" + ApproxLatitude + "," + ApproxLongitude + "," + ApproxHeight + " -H" + "\"" + fileHeader + "\"";
                sOptionExec += " -S" + "\"" + SummaryFile + "\"";
                // Only the exact strings "L1 ONLY" and "L1/L2" add a mode option; any other value
                // adds nothing.
                if (this.L1L2Mode == "L1 ONLY")
                {
                    sOptionExec += " -IL1_ONLY";
                }
                else if (this.L1L2Mode == "L1/L2")
                {
                    sOptionExec += " -IL1L2";
                }

                // Trailing spaces, semicolons, CR, LF and tabs are trimmed before splitting on
                // ';', so "a.bin;b.bin; " yields two entries, while an empty BinaryFile yields one
                // empty entry.
                string[] roveBinaryFiles = this.BinaryFile.TrimEnd(" ;\r\n\t".ToCharArray()).Split(";".ToCharArray());
                // Saved because sOptionExec is reassigned from this copy on each pass.
                string tempOption = sOptionExec;

                iFilesRemaining = roveBinaryFiles.Length;  // we will subtract one later when we convert the first binary file
                // Restarted so the summary text of this run does not follow that of a previous
                // one.
                SummaryFileContents = "";

                foreach (string lineBinaryFile in roveBinaryFiles)
                {
                    // With a single input the existing ObsFile, NavFile and GlonassNavOutputFile
                    // are used unchanged; only with several inputs are output names derived from
                    // each input path.
                    if (roveBinaryFiles.Length > 1)
                    {
                        // need to wait for the last process to be finished
                        // if two threads were allowed to run concurrently then
                        // only some of the observation files might get written
                        // as we start a new conversion process without giving
                        // the last one a chance to finish.
                        while (this.RinexConverting == true)
                        {
                            // One-second polling; the Exited handler on another thread clears the
                            // flag.
                            System.Threading.Thread.Sleep(1000); // wait for process to end
                        }

                        //have to make up observation and nav file names
                        try
                        {
                            // Strips from the last '.' and appends the year modulo 100 without
                            // zero padding plus o, n or g; for log.bin a modulo value of 7 gives
                            // log.7o, log.7n and log.7g.
                            ObsFile = lineBinaryFile.Substring(0, lineBinaryFile.LastIndexOf('.')) + "." + (DateTime.Now.Year % 100).ToString() + "o";
                            NavFile = lineBinaryFile.Substring(0, lineBinaryFile.LastIndexOf('.')) + "." + (DateTime.Now.Year % 100).ToString() + "n";
                            GlonassNavOutputFile = lineBinaryFile.Substring(0, lineBinaryFile.LastIndexOf('.')) + "." + (DateTime.Now.Year % 100).ToString() + "g";
                        }
                        catch
                        {
                            // bad filename, just append to the end of the bad filename
                            ObsFile = lineBinaryFile + "." + (DateTime.Now.Year % 100).ToString() + "o";
                            // Reached when LastIndexOf finds no '.', returns -1, and Substring
                            // throws, so the suffix is appended to the whole path.
                            NavFile = lineBinaryFile + "." + (DateTime.Now.Year % 100).ToString() + "n";
                            GlonassNavOutputFile = lineBinaryFile + "." + (DateTime.Now.Year % 100).ToString() + "g";
                        }

                        // Each derived mapping is logged ahead of the converter's own summary text
                        // for that input.
                        SummaryFileContents += lineBinaryFile + "\r\n converted to:\r\n" + ObsFile + "\r\n" + NavFile + "\r\n" + GlonassNavOutputFile + "\r\n";
                    }

                    sOptionExec = tempOption;
                    // Arguments go input, observation, navigation, each quoted so paths with
                    // spaces stay single arguments.
                    sFileExec = " \"" + lineBinaryFile + "\" \"" + ObsFile + "\" \"" + NavFile + "\"";

                    // The GLONASS output is an optional fourth argument, added only when a name is
                    // set.
                    if (GlonassNavOutputFile != "")
                    {
                        sFileExec += " \"" + GlonassNavOutputFile + "\"";
                    }


                    // Set before Start so the next pass of the loop waits until this process has
                    // exited.
                    this.RinexConverting = true;
                    RinexProcess = new Process();
                    RinexProcess.StartInfo.FileName = RinexToolLocation;
                    RinexProcess.StartInfo.Arguments = sOptionExec + sFileExec;
                    RinexProcess.StartInfo.UseShellExecute = false;
                    // EnableRaisingEvents must be true, or the Exited handler below is not called
                    // and the loop waits forever.
                    RinexProcess.EnableRaisingEvents = true;
                    RinexProcess.Exited += new EventHandler(RinexProcess_Exited);

                    // Decremented before Start, so the Exited handler for this input already sees
                    // the count of inputs still to start.
                    iFilesRemaining--;

                    try
                    {
                        // Start the process with the info we specified.
                        RinexProcess.Start();
                    }
                    catch (Exception e)
                    {
                        // A failed start clears the flag and deletes the extracted converter, then
                        // reports the message; the loop goes on to any remaining inputs.
                        StopRinexConversionProcess();
                        OnRinexConversionError(e.Message);
                    }
                }

            }
        }

        /// <summary>
        /// Process.Exited is raised on a thread-pool thread because no SynchronizingObject is set.
        /// The summary update and RinexConversionComplete therefore run off the UI thread.
        /// RinexConverting is cleared only after this file's summary is appended and the count
        /// is read, so the waiting loop starts the next file after that.
        /// </summary>
        void RinexProcess_Exited(object sender, EventArgs e)
        {
            // Closes the process held in the field, which is the one started last, since the loop
            // does not start another until the flag is cleared below.
            RinexProcess.Close();

            // we need to read in the RINEX Summary File information if it exists
            ReadInRinexSummary(SummaryFile);

            // Zero remaining means this was the last input: the run ends by deleting the converter
            // and raising RinexConversionComplete.
            if (iFilesRemaining <= 0)
            {
                this.RinexConverting = false;
                RemoveRinexExecutible();
                OnRinexConversionComplete();
            }
            else
            {
                // A blank line separates this input's summary from the next one's.
                this.SummaryFileContents += "\r\n\r\n";
                this.RinexConverting = false;
                return;
            }
        }

        /// <summary>
        /// Raised with empty EventArgs; with no subscribers nothing happens.
        /// </summary>
        private void OnRinexConversionComplete()
        {
            if (this.RinexConversionComplete != null)
                this.RinexConversionComplete(this, new EventArgs());
        }

        /// <summary>
        /// Appends every line of the file to SummaryFileContents with CRLF endings; a missing file
        /// adds nothing.
        /// </summary>
        public void ReadInRinexSummary(string filename)
        {
            if (File.Exists(filename))
            {
                FileStream istrm = null;
                // Opening is retried every 5 ms until it succeeds, since the converter that just
                // exited may still hold the file.
                while (istrm == null)
                {
                    try
                    {
                        istrm = new FileStream(filename, FileMode.Open);
                    }
                    catch (Exception e)
                    {
                        System.Threading.Thread.Sleep(5);
                    }
                }

                StreamReader reader = new StreamReader(istrm);

                // ReadLine drops the original line ending, and a CRLF is appended to every line,
                // including the last.
                while (reader.EndOfStream != true)
                {
                    SummaryFileContents += reader.ReadLine() + "\r\n";
                }

                istrm.Close();
                reader.Close();
            }
        }

        /// <summary>
        /// Kills the current process and waits for it to end; exceptions from Kill or WaitForExit,
        /// such as a process that never started or has already exited, are ignored, and the flag is
        /// cleared and the converter deleted in every case.
        /// </summary>
        public void StopRinexConversionProcess()
        {
            try
            {
                if (RinexProcess != null)
                {
                    RinexProcess.Kill();
                    RinexProcess.WaitForExit();
                }
            }
            catch (Exception e)
            {
            }
            this.RinexConverting = false;
            RemoveRinexExecutible();
        }

        //This used to be a boolean, but now an int is best so that
        //you can say why it didn't convert if it failes.

        public int ConvertToRinex()
        {
            #region Local variables and static definitions
            // Checks inputs without converting: returns 1 if any listed input is missing, else 2
            // if ObsFile is empty, else 3 if NavFile is empty, else 0; an empty BinaryFile splits
            // to one empty path and gives 1.
            string[] roveBinaryFiles = this.BinaryFile.TrimEnd(" ;\r\n\t".ToCharArray()).Split(";".ToCharArray());


            foreach (string lineBinaryFile in roveBinaryFiles)
            {
                if (File.Exists(lineBinaryFile) == false)
                {
                    return 1;
                }
            }
            #endregion

            // ObsFile is required even for several inputs, where StartRinexConversionProcess
            // derives its own names.
            if (this.ObsFile == "")
            {
                return 2;
            }

            if (this.NavFile == "")
            {
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Writes six fixed-width header lines, creating or overwriting the file: values fill the
        /// first 60 characters and the label is padded to 20 more, so each line is 80 characters
        /// unless a value is longer than its field, which PadRight does not truncate.
        /// </summary>
        public void WriteOutRinexHeader(string filename, RinexDB rinexDB)
        {
            StreamWriter writer = new StreamWriter(filename);

            writer.WriteLine(rinexDB.SiteName.PadRight(60, ' ') + "MARKER NAME".PadRight(20, ' '));
            writer.WriteLine(rinexDB.SiteNumber.PadRight(60, ' ') + "MARKER NUMBER".PadRight(20, ' '));
            // Observer takes 20 characters and agency 40 within the 60-character value area.
            writer.WriteLine(rinexDB.ObserverName.PadRight(20, ' ') + rinexDB.CompanyName.PadRight(40, ' ') + "OBSERVER / AGENCY".PadRight(20, ' '));
            writer.WriteLine(rinexDB.RxSerialNumber.PadRight(20, ' ') + rinexDB.RxType.PadRight(20, ' ') + rinexDB.RxFirmware.PadRight(20, ' ') + "REC # / TYPE / VERS".PadRight(20, ' '));
            writer.WriteLine(rinexDB.AntSerialNumber.PadRight(20, ' ') + rinexDB.AntType.PadRight(40, ' ') + "ANT # / TYPE".PadRight(20, ' '));
            // Height, east and north each take 20 characters and are written as stored, not
            // reformatted as numbers.
            writer.WriteLine(rinexDB.AntDeltaHeight.PadRight(20, ' ') + rinexDB.AntDeltaEast.PadRight(20, ' ') + rinexDB.AntDeltaNorth.PadRight(20, ' ') + "ANTENNA: DELTA H/E/N".PadRight(20, ' '));

            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Maps a $&gt;JT string to a family name by prefix and returns "" when none matches;
        /// "SX2a" is tested before "SX2" because any string starting with "SX2a" also starts with
        /// "SX2".
        /// </summary>
        private string RxTypeByJT(string jtType)
        {
            if (jtType.StartsWith("DF2"))
            {
                return "Eclipse";
            }
            else if (jtType.StartsWith("DF3"))
            {
                return "Eclipse II";
            }
            else if (jtType.StartsWith("DF4"))
            {
                // DF4 and MF3 both map to the lower-case "miniEclipse2".
                return "miniEclipse2";
            }
            else if (jtType.StartsWith("MF3"))
            {
                return "miniEclipse2";
            }
            else if (jtType.StartsWith("SX2a"))
            {
                return "Crescent Vector";
            }
            else if (jtType.StartsWith("GX2"))
            {
                return "H200";
            }
            else if (jtType.StartsWith("SX2"))
            {
                return "Crescent";
            }
            return "";
        }
        /// <summary>
        /// Guesses the family from serial length: 6 gives Crescent; 7 compares its first three
        /// digits with 184, so 1830001 gives Eclipse and 1840001 gives Eclipse II; 8 starting with
        /// "18" gives MiniEclipse; anything else gives "".
        /// </summary>
        private string RxTypeBySerialNumber(string serialNumber)
        {
            if (serialNumber.Length == 6)
            {
                return "Crescent";
            }
            else if (serialNumber.Length == 7)
            {
                // A non-digit in the first three characters makes Convert.ToInt32 throw
                // FormatException, which is not caught here or in ReadInBinaryFile.
                if (Convert.ToInt32(serialNumber.Substring(0, 3)) < 184)
                {
                    return "Eclipse";
                }
                else
                {
                    return "Eclipse II";
                }
            }
            else if (serialNumber.Length == 8 && (serialNumber.StartsWith("18")))
            {
                return "MiniEclipse";
            }

            return "";
        }

        /// <summary>
        /// Scans only the first path before any ';'; if it does not exist nothing is reset or
        /// changed.
        /// </summary>
        public void ReadInBinaryFile(string sInputFile)
        {
            string filepath = sInputFile.Split(";".ToCharArray())[0];

            if (File.Exists(filepath))
            {
                // Text is decoded 2048 bytes at a time and any partial line is carried over in
                // cLine, so a line split across chunks is joined before it is processed.
                int chunkSize = 2048;
                byte[] binarydata = new byte[chunkSize];

                FileStream FileSt;      // BINARY FILE Pointer
                BinaryReader BR;
                // FileShare.ReadWrite lets the log be read while another process still has it open
                // for writing.
                FileSt = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                BR = new BinaryReader(FileSt, System.Text.Encoding.Default);

                int offset = 0;
                int bytesRead;

                string cLine = "";    // Define a local string.

                // reset the rx and ap values in-case the file does not have these commands
                // which will cause the new values not to be set
                rxappName = "";
                rxappVersion = "";

                jtType = "";
                jversonType = "";

                // The log is closed in finally, so a record that throws does not leave it open.
                try
                {
                    // offset stays 0, so every read refills the buffer from its start and only
                    // bytesRead bytes are decoded.
                    while ((bytesRead = BR.Read(binarydata, offset, chunkSize)) > 0)
                    {
                        // Only the bytesRead bytes just read are decoded, so a short final chunk
                        // adds no stale bytes.
                        cLine += Encoding.Default.GetString(binarydata, 0, bytesRead);

                        int lineEnd = cLine.IndexOf("\r\n", StringComparison.Ordinal);

                        // Interpret current GPS line
                        while (lineEnd > -1)
                        {
                            // The slice includes the CRLF, which Trim then removes along with any
                            // surrounding whitespace.
                            string currentLine = cLine.Substring(0, lineEnd + 2).Trim();

                            // skip date time string
                            if (currentLine.StartsWith("<DateTime>"))
                            {
                                // find string at end of datetime
                                int index = currentLine.IndexOf("</DateTime>,");
                                // The 12 characters of "</DateTime>," are skipped, so the record
                                // that follows the timestamp is processed.
                                currentLine = currentLine.Substring(index + 12);
                            }

                            ProcessGPSData(currentLine);
                            // Text after the last CRLF stays in cLine; if the file ends without
                            // one, that final line is not processed.
                            cLine = cLine.Substring(lineEnd + 2);  // remove current command line from the input string
                            lineEnd = cLine.IndexOf("\r\n", StringComparison.Ordinal);
                        }
                        // Runs after every chunk, so RxFirmware and RxType are rebuilt as records
                        // arrive and the values after the last chunk are the ones kept.
                        PostProcessGPSData();
                    }
                }
                finally
                {
                    BR.Close();
                    FileSt.Close();
                }

            }
        }

        /// <summary>
        /// Firmware is "name_version" when an app name was seen, so name X and version 1.2 give
        /// X_1.2, and otherwise the version alone; receiver type is chosen from JVERSION with JT,
        /// then JVERSION with serial, then JT alone, then serial alone.
        /// </summary>
        private void PostProcessGPSData()
        {
            // process the APP and RX.
            if (rxappName != "")
            {
                this.RxFirmware = rxappName + "_" + rxappVersion;
            }
            else
            {
                this.RxFirmware = rxappVersion;
            }

            // determine Rx type at end of file
            if (jversonType != "" && jtType != "")
            {
                if (jversonType == "RVS")
                {
                    if (RxTypeByJT(jtType) == "Crescent")
                    {
                        this.RxType = @"R100 SERIES";
                    }
                    else if (RxTypeByJT(jtType) == "Crescent Vector")
                    {
                        this.RxType = @"V SERIES";
                    }
                    else if (RxTypeByJT(jtType) == "MiniEclipse" || RxTypeByJT(jtType) == "Eclipse")
                    {
                        this.RxType = @"R200 SERIES";
                    }
                    else if (RxTypeByJT(jtType) == "Eclipse II")
                    {
                        this.RxType = @"R300 SERIES";
                    }
                }
                else
                {
                    this.RxType = jversonType;
                }
            }
            else if (jversonType != "" && RxSerialNumber != "")
            {
                if (jversonType == "RVS")
                {
                    if (RxTypeBySerialNumber(RxSerialNumber) == "Crescent")
                    {
                        this.RxType = @"R100 SERIES";
                    }
                    else if (RxTypeBySerialNumber(RxSerialNumber) == "Crescent Vector")
                    {
                        this.RxType = @"V SERIES";
                    }
                    else if (RxTypeBySerialNumber(RxSerialNumber) == "MiniEclipse" || RxTypeBySerialNumber(RxSerialNumber) == "Eclipse")
                    {
                        this.RxType = @"R200 SERIES";
                    }
                    else if (RxTypeBySerialNumber(RxSerialNumber) == "Eclipse II")
                    {
                        this.RxType = @"R300 SERIES";
                    }
                }
                else
                {
                    this.RxType = jversonType;
                }
            }
            else if (jtType != "")
            {
                this.RxType = RxTypeByJT(jtType);
            }
            else if (RxSerialNumber != "")
            {
                this.RxType = RxTypeBySerialNumber(RxSerialNumber);
            }
        }
        /// <summary>
        /// Dispatches one trimmed line by its prefix; lines matching no prefix are ignored, and
        /// only the GGA branch catches its own errors, so a short line of another kind throws out
        /// of the scan.
        /// </summary>
        private void ProcessGPSData(string currentLine)
        {
            // Process Binary/HCN records
            if (currentLine.StartsWith("$BIN") && currentLine.Length > 8)
            {
                // is a binary (BIN) type?
                UInt16 binaryType = (UInt16)((currentLine[5] << 8) + currentLine[4]);

                // Unlisted types set nothing, and these flags are only set true here;
                // ReadInXmlFromFile is the only other assigner.
                if (binaryType == 65)
                {
                    this.ContainsBin65 = true;
                }
                else if (binaryType == 66)
                {
                    this.ContainsBin66 = true;
                }
                else if (binaryType == 76)
                {
                    this.ContainsBin76 = true;
                }
                else if (binaryType == 94)
                {
                    this.ContainsBin94 = true;
                }
                else if (binaryType == 95)
                {
                    this.ContainsBin95 = true;
                }
                else if (binaryType == 96)
                {
                    this.ContainsBin96 = true;
                }
            }
            else if (currentLine.StartsWith("$GPGGA"))
            {
                string[] parsedDataLine;

                try
                {
                    // Uses fields 2 and 3 for latitude and hemisphere, 4 and 5 for longitude, 9
                    // for altitude and 11 for geoid separation; each GGA line overwrites the last,
                    // so the final one in the log wins.
                    parsedDataLine = currentLine.Split(',');

                    // An empty latitude or longitude field converts to 0 and is stored as
                    // 0.0000000000.
                    ApproxLatitude = ConvertLatToDD(parsedDataLine[2], parsedDataLine[3]).ToString("0.0000000000", CultureInfo.InvariantCulture);
                    ApproxLongitude = ConvertLongToDD(parsedDataLine[4], parsedDataLine[5]).ToString("0.0000000000", CultureInfo.InvariantCulture);

                    // Ellipsoid Height = geoidal height + Orthometric Height.
                    if (parsedDataLine[9] != null && parsedDataLine[9] != "" && parsedDataLine[11] != null && parsedDataLine[11] != "")
                    {
                        ApproxHeight = (Convert.ToDouble(parsedDataLine[9], CultureInfo.InvariantCulture) + Convert.ToDouble(parsedDataLine[11], CultureInfo.InvariantCulture)).ToString("0.0000", CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception e)
                {
                    // Any failure, such as a short line or a bad hemisphere letter, shows the
                    // dialog once per instance; later failures skip the line silently.
                    if (MessageBoxShown == false)
                    {
                        MessageBox.Show("Error: Cannot convert GGA coordinates. Possible corrupted data.");
                        MessageBoxShown = true;
                    }
                }

            }
            else if (currentLine.StartsWith("$>JI"))
            {
                string[] parsedDataLine = currentLine.Split(',');

                // Field 1 is the receiver serial and field 7 the app version used for RxFirmware.
                this.RxSerialNumber = parsedDataLine[1];
                this.rxappVersion = parsedDataLine[7];

            }
            else if (currentLine.StartsWith("$>JT"))
            {
                string[] parsedDataLine = currentLine.Split(',');

                // RxType gets the raw JT string at once; PostProcessGPSData may replace it with a
                // mapped name.
                this.RxType = parsedDataLine[1];
                this.jtType = parsedDataLine[1];
            }
            else if (currentLine.StartsWith("$>JAPP"))
            {
                string[] parsedDataLine = currentLine.Split(',');

                this.rxappName = parsedDataLine[1];

            }
            else if (currentLine.StartsWith("$>JVERSION"))
            {
                string[] parsedDataLine = currentLine.Split(',');
                this.jversonType = parsedDataLine[1];
                // The model name is padded to 16 characters so NONE fills characters 17 to 20; a
                // JVERSION containing none of these keeps the existing AntType.
                if (jversonType.Contains("S320"))
                {
                    AntType = "HEMS320         NONE";
                }
                else if (jversonType.Contains("A325"))
                {
                    AntType = "HEMA325         NONE";
                }
                else if (jversonType.Contains("A326"))
                {
                    AntType = "HEMA326         NONE";
                }
                else if (jversonType.Contains("S321"))
                {
                    AntType = "HEMS321         NONE";
                }
            }
            else if (currentLine.StartsWith("$>JSITERECORD"))
            {
                // Fields 1, 2 and 5 set site name, antenna height and antenna type, overriding any
                // antenna type a JVERSION line set earlier in the log.
                string[] parsedDataLine = currentLine.Split(',');
                this.SiteName = parsedDataLine[1];
                this.AntDeltaHeight = parsedDataLine[2];
                this.AntType = parsedDataLine[5];
            }
        }

        /// <summary>
        /// Converts ddmm.mmmm to signed decimal degrees; null or empty returns 0 without checking
        /// the hemisphere, and any letter other than exactly "N" or "S" throws FormatException.
        /// </summary>
        public double ConvertLatToDD(string latitude, string letterNS)
        {
            double fLat = 0;

            if (latitude != null && latitude != "")
            {
                // Padding to four integer digits puts the degrees in the first two characters:
                // "807.5" becomes "0807.500000000", giving 8 + 7.5/60 = 8.125, and "4807.038"
                // gives 48 + 7.038/60 = 48.1173.
                latitude = string.Format(CultureInfo.InvariantCulture, "{0:0000.000000000}", double.Parse(latitude, CultureInfo.InvariantCulture));
                double degrees = double.Parse(latitude.Substring(0, 2), CultureInfo.InvariantCulture);
                double minutes = double.Parse(latitude.Substring(2), CultureInfo.InvariantCulture);

                fLat = degrees + (minutes / 60.0);

                if (letterNS == "S")
                {
                    fLat *= -1.0;
                }
                else if (letterNS == "N")
                {
                    // Do nothing
                }
                else
                {
                    throw new FormatException("Invalid N/S letter");
                }
            }

            return fLat;
        }

        /// <summary>
        /// Same conversion for dddmm.mmmm, with "W" making the result negative and any letter other
        /// than exactly "W" or "E" throwing FormatException.
        /// </summary>
        public double ConvertLongToDD(string longitude, string letterEW)
        {
            double fLong = 0;

            if (longitude != null && longitude != "")
            {
                // Five integer digits put the degrees in the first three: "1131" becomes
                // "01131.000000000", giving 11 + 31/60 = 11.5167.
                longitude = string.Format(CultureInfo.InvariantCulture, "{0:00000.000000000}", double.Parse(longitude, CultureInfo.InvariantCulture));
                double degrees = double.Parse(longitude.Substring(0, 3), CultureInfo.InvariantCulture);
                double minutes = double.Parse(longitude.Substring(3), CultureInfo.InvariantCulture);

                fLong = degrees + (minutes / 60.0);

                if (letterEW == "W")
                {
                    fLong *= -1.0;
                }
                else if (letterEW == "E")
                {
                    // Do nothing
                }
                else
                {
                    throw new FormatException("Invalid E/W letter");
                }
            }

            return fLong;
        }

        /// <summary>
        /// Expects Rows/Row elements, each with a Name matching a public property and a Value. Only
        /// string and bool properties are set, and a bool is true only for "true" in any case. With
        /// XmlResolver null, no external resources are fetched. A Name matching no property leaves
        /// property null, and that row's Value is skipped. Any other error is swallowed by the
        /// catch, and the rest of the file is skipped.
        /// </summary>
        public void ReadInXmlFromFile(string filename)
        {
            XmlTextReader reader = new XmlTextReader(filename);
            reader.XmlResolver = null;
            PropertyInfo property = null;

            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "Name")
                        {
                            // Advances to the element's text so reader.Value is the property name;
                            // GetProperty matches it case-sensitively.
                            reader.Read();
                            property = this.GetType().GetProperty(reader.Value);
                        }
                        else if (reader.Name == "Value" && property != null)
                        {
                            reader.Read();
                            if (property.PropertyType.FullName == "System.String")
                            {
                                // Assignment goes through the setter, so its side effects run: a
                                // BinaryFile row scans that log and can overwrite receiver,
                                // antenna and position values loaded from earlier rows.
                                property.SetValue(this, reader.Value.Trim(), null);
                            }
                            else if (property.PropertyType.FullName == "System.Boolean")
                            {
                                // ToUpper makes the test case-insensitive, so "True" written by
                                // WriteOutDbToXmlFile reads back as true.
                                if (reader.Value.ToUpper() == "TRUE")
                                {
                                    property.SetValue(this, true, null);
                                }
                                else
                                {
                                    property.SetValue(this, false, null);
                                }
                            }
                        }
                    }

                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        if (reader.Name == "Row")
                        {
                            // Clearing at each row end keeps a Value from being applied to the
                            // previous row's property.
                            property = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
            // Closed after the try, so a swallowed error still releases the file.
            reader.Close();
        }

        /// <summary>
        /// Saves every public string or bool property, including SummaryFileContents, DataChanged
        /// and the ContainsBin flags; a null string is saved as "". On any other error the catch
        /// skips the remaining properties, but the document is still closed. GetProperties
        /// guarantees no order, so the row order, and with it the load-time overrides, is not
        /// fixed.
        /// </summary>
        public void WriteOutDbToXmlFile(string filename)
        {
            // Creates or overwrites the file.
            XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();
            writer.WriteStartElement("Rows");
            writer.WriteWhitespace("\n");

            // Only the six ContainsBin flags, ConvertToRINEX2 and DataChanged are bool; every
            // string property, including BinaryFile, is written as a string row.
            PropertyInfo[] properties = this.GetType().GetProperties();

            try
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i].PropertyType.FullName == "System.String")
                    {
                        writer.WriteStartElement("Row");
                        writer.WriteWhitespace("\n");
                        writer.WriteElementString("Name", properties[i].Name);  // write variable name 
                        writer.WriteWhitespace("\n");
                        writer.WriteElementString("Value", Convert.ToString(properties[i].GetValue(this, null))); // write variable value
                        writer.WriteWhitespace("\n");
                        writer.WriteEndElement();
                        writer.WriteWhitespace("\n");
                    }
                    else if (properties[i].PropertyType.FullName == "System.Boolean")
                    {
                        writer.WriteStartElement("Row");
                        writer.WriteWhitespace("\n");
                        writer.WriteElementString("Name", properties[i].Name);  // write variable name
                        writer.WriteWhitespace("\n");
                        // bool.ToString writes True or False, which the loader's case-insensitive
                        // test accepts.
                        writer.WriteElementString("Value", properties[i].GetValue(this, null).ToString()); // write variable value
                        writer.WriteWhitespace("\n");
                        writer.WriteEndElement();
                        writer.WriteWhitespace("\n");
                    }
                }
            }
            catch (Exception e)
            {
            }

            // The root element is closed even when the loop stopped early, so the saved document
            // stays well-formed.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();

            // DataChanged was saved with its value before this reset, and it is cleared even if
            // some rows were skipped.
            this.DataChanged = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every notifying string property below follows this pattern: compare, store, then raise
        /// PropertyChanged with the property's own name.
        /// </summary>
        public string AntDeltaEast
        {
            set
            {
                if (_AntDeltaEast != value)
                {
                    _AntDeltaEast = value;
                    NotifyPropertyChanged("AntDeltaEast");
                }
            }
            get
            {
                return _AntDeltaEast;
            }
        }

        public string AntDeltaHeight
        {
            set
            {
                if (_AntDeltaHeight != value)
                {
                    _AntDeltaHeight = value;
                    NotifyPropertyChanged("AntDeltaHeight");
                }
            }
            get
            {
                return _AntDeltaHeight;
            }
        }

        public string AntDeltaNorth
        {
            set
            {
                if (_AntDeltaNorth != value)
                {
                    _AntDeltaNorth = value;
                    NotifyPropertyChanged("AntDeltaNorth");
                }
            }
            get
            {
                return _AntDeltaNorth;
            }
        }

        public string AntSerialNumber
        {
            set
            {
                if (_AntSerialNumber != value)
                {
                    _AntSerialNumber = value;
                    NotifyPropertyChanged("AntSerialNumber");
                }
            }
            get
            {
                return _AntSerialNumber;
            }
        }

        public string AntType
        {
            set
            {
                if (_AntType != value)
                {
                    _AntType = value;
                    NotifyPropertyChanged("AntType");
                }
            }
            get
            {
                return _AntType;
            }
        }

        public string ApproxHeight
        {
            set
            {
                if (_ApproxHeight != value)
                {
                    _ApproxHeight = value;
                    NotifyPropertyChanged("ApproxHeight");
                }
            }
            get
            {
                return _ApproxHeight;
            }
        }

        public string ApproxLatitude
        {
            set
            {
                if (_ApproxLatitude != value)
                {
                    _ApproxLatitude = value;
                    NotifyPropertyChanged("ApproxLatitude");
                }
            }
            get
            {
                return _ApproxLatitude;
            }
        }

        public string ApproxLongitude
        {
            set
            {
                if (_ApproxLongitude != value)
                {
                    _ApproxLongitude = value;
                    NotifyPropertyChanged("ApproxLongitude");
                }
            }
            get
            {
                return _ApproxLongitude;
            }
        }

        public string BinaryFile
        {
            set
            {
                if (_BinaryFile != value)
                {
                    _BinaryFile = value;
                    // The field is stored before the scan, so if ReadInBinaryFile throws, the new
                    // path is kept but no PropertyChanged is raised; setting the same path again
                    // does not rescan.
                    ReadInBinaryFile(value);
                    NotifyPropertyChanged("BinaryFile");
                }
            }
            get
            {
                return _BinaryFile;
            }
        }

        public string CompanyName
        {
            set
            {
                if (_CompanyName != value)
                {
                    _CompanyName = value;
                    NotifyPropertyChanged("CompanyName");
                }
            }
            get
            {
                return _CompanyName;
            }
        }

        public string DataRate
        {
            set
            {
                if (_DataRate != value)
                {
                    _DataRate = value;
                    NotifyPropertyChanged("DataRate");
                }
            }
            get
            {
                return _DataRate;
            }
        }

        public string GlonassNavOutputFile
        {
            set
            {
                if (_GlonassNavOutputFile != value)
                {
                    _GlonassNavOutputFile = value;
                    NotifyPropertyChanged("GlonassNavOutputFile");
                }
            }
            get
            {
                return _GlonassNavOutputFile;
            }
        }

        public string L1L2Mode
        {
            set
            {
                if (_L1L2Mode != value)
                {
                    _L1L2Mode = value;
                    NotifyPropertyChanged("L1L2Mode");
                }
            }
            get
            {
                return _L1L2Mode;
            }
        }

        public string NavFile
        {
            set
            {
                if (_NavFile != value)
                {
                    _NavFile = value;
                    NotifyPropertyChanged("NavFile");
                }
            }
            get
            {
                return _NavFile;
            }
        }

        public string ObserverName
        {
            set
            {
                if (_ObserverName != value)
                {
                    _ObserverName = value;
                    NotifyPropertyChanged("ObserverName");
                }
            }
            get
            {
                return _ObserverName;
            }
        }

        public string ObsFile
        {
            set
            {
                if (_ObsFile != value)
                {
                    _ObsFile = value;
                    NotifyPropertyChanged("ObsFile");
                }
            }
            get
            {
                return _ObsFile;
            }
        }

        public string RxFirmware
        {
            set
            {
                if (_RxFirmware != value)
                {
                    _RxFirmware = value;
                    NotifyPropertyChanged("RxFirmware");
                }
            }
            get
            {
                return _RxFirmware;
            }
        }

        public string RxSerialNumber
        {
            set
            {
                if (_RxSerialNumber != value)
                {
                    _RxSerialNumber = value;
                    NotifyPropertyChanged("RxSerialNumber");
                }
            }
            get
            {
                return _RxSerialNumber;
            }
        }

        public string RxType
        {
            set
            {
                if (_RxType != value)
                {
                    _RxType = value;
                    NotifyPropertyChanged("RxType");
                }
            }
            get
            {
                return _RxType;
            }
        }

        public string SiteName
        {
            set
            {
                if (_SiteName != value)
                {
                    _SiteName = value;
                    NotifyPropertyChanged("SiteName");
                }
            }
            get
            {
                return _SiteName;
            }
        }

        public string SiteNumber
        {
            set
            {
                if (_SiteNumber != value)
                {
                    _SiteNumber = value;
                    NotifyPropertyChanged("SiteNumber");
                }
            }
            get
            {
                return _SiteNumber;
            }
        }

        /// <summary>
        /// Appended to from the Exited handler on a thread-pool thread, and raises no
        /// PropertyChanged, so bindings do not refresh on their own.
        /// </summary>
        public string SummaryFileContents
        {
            set
            {
                _summaryFileContents = value;
            }
            get
            {
                return _summaryFileContents;
            }
        }

        public bool DataChanged
        {
            set
            {
                _DataChanged = value;
            }
            get
            {
                return _DataChanged;
            }
        }

        /// <summary>
        /// Set only by ProcessGPSData when a matching $BIN record is seen, or by ReadInXmlFromFile;
        /// scanning a new log does not clear them.
        /// </summary>
        public bool ContainsBin96
        {
            get;
            set;
        }

        public bool ContainsBin76
        {
            get;
            set;
        }

        public bool ContainsBin94
        {
            get;
            set;
        }

        public bool ContainsBin95
        {
            get;
            set;
        }

        public bool ContainsBin65
        {
            get;
            set;
        }

        public bool ContainsBin66
        {
            get;
            set;
        }

        #endregion
    }
}
