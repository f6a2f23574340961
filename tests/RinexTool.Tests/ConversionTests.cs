/*
 * Runs logs through RinexDB's whole conversion. Each test reads a log into the shared RinexDB and
 * binds the configuration view. Convert then checks that ConvertToRinex returns 0, starts the
 * conversion and waits up to a minute for RinexConversionComplete. The checks read the files
 * written beside the log, named from the log's name and the year, and the summary RinexDB keeps.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace RinexTool.Tests
{
    /// <summary>
    /// Process Rinex through RinexDB, with the converter stand-in from its resources handing on to
    /// convbin.
    /// </summary>
    public class ConversionTests
    {
        readonly RinexDB db = Logs.FreshDb();
        readonly string folder = Logs.Folder();
        /// <summary>
        /// The current year's last digits, as the observation file's extension carries them:
        /// site1.&lt;year&gt;o.
        /// </summary>
        readonly string year = (DateTime.Now.Year % 100).ToString();
        readonly ManualResetEvent completed = new ManualResetEvent(false);

        public ConversionTests()
        {
            // Signalled from the completion event, so Convert can block on it instead of polling.
            db.RinexConversionComplete += delegate { completed.Set(); };
        }

        void Convert()
        {
            // 0 means the profile is ready; the last test shows which codes stop it.
            Assert.Equal(0, db.ConvertToRinex());
            db.StartRinexConversionProcess();
            Assert.True(completed.WaitOne(TimeSpan.FromSeconds(60)), "the conversion did not complete");
        }

        void OpenProfile(string log)
        {
            db.BinaryFile = log;
            // Setting BinaryFile reads the log; binding the view then gives the output names the
            // values that ConvertToRinex checks.
            new ConfigControlView().propertiesControlView1_Bind();
        }

        [Fact]
        public void ALogBecomesAnObservationFileWithTheProfilesHeader()
        {
            OpenProfile(Logs.WriteObservations(Path.Combine(folder, "site1.bin")));
            db.ObserverName = "ANNA";

            Convert();

            string obs = File.ReadAllText(Path.Combine(folder, "site1." + year + "o"));
            Assert.StartsWith("     2.11           OBSERVATION DATA", obs);
            Assert.Contains("ROOF                                                        MARKER NAME", obs);
            Assert.Contains("ANNA                COMPANY                                 OBSERVER / AGENCY", obs);
            Assert.Contains("  4180514.", obs);
            Assert.Contains("APPROX POSITION XYZ", obs);
            // The three satellites the written records carry.
            Assert.Contains("G03G07G12", obs);
            Assert.Contains("site1." + year + "o", db.SummaryFileContents);
            // convbin's count for the log's five epochs, carried into the summary.
            Assert.Contains("O=5", db.SummaryFileContents);
        }

        [Fact]
        public void RinexThreeGivesAVersionThreeFile()
        {
            OpenProfile(Logs.WriteObservations(Path.Combine(folder, "site1.bin")));
            db.ConvertToRINEX2 = false;

            Convert();

            Assert.StartsWith("     3.03           OBSERVATION DATA", File.ReadAllText(Path.Combine(folder, "site1." + year + "o")));
        }

        [Fact]
        public void SeveralLogsGiveOneObservationFilePerLogNamedFromIt()
        {
            string first = Logs.WriteObservations(Path.Combine(folder, "rover.bin"));
            string second = Logs.WriteObservations(Path.Combine(folder, "base.bin"));
            OpenProfile(first + ";" + second);

            Convert();

            Assert.True(File.Exists(Path.Combine(folder, "rover." + year + "o")));
            Assert.True(File.Exists(Path.Combine(folder, "base." + year + "o")));
            Assert.Contains(first + "\r\n converted to:", db.SummaryFileContents);
            Assert.Contains(second + "\r\n converted to:", db.SummaryFileContents);
        }

        [Fact]
        public void ConvertToRinexRefusesAMissingLogAndEmptyOutputNames()
        {
            OpenProfile(Logs.WriteObservations(Path.Combine(folder, "site1.bin")));
            db.NavFile = "";
            // The codes rank the faults: a missing log gives 1 even with both names empty, and an
            // empty observation name gives 2 before an empty navigation name gives 3.
            Assert.Equal(3, db.ConvertToRinex());
            db.ObsFile = "";
            Assert.Equal(2, db.ConvertToRinex());
            db.BinaryFile = Path.Combine(folder, "missing.bin");
            Assert.Equal(1, db.ConvertToRinex());
        }
    }
}
