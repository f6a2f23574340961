/*
 * Checks what RinexDB takes from a log. Setting BinaryFile reads the file into the shared
 * instance, which gives the receiver type, the site, the position and the record types the log
 * holds. The configuration rows then follow those record types. Other tests cover the NMEA
 * coordinate conversions and a log given as several paths.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CustomControls;
using Xunit;

namespace RinexTool.Tests
{
    public class RinexDBTests
    {
        readonly RinexDB db = Logs.FreshDb();
        readonly string folder = Logs.Folder();

        /// <summary>
        /// The type comes from the JT line alone, from the length of the JI serial alone (six or
        /// seven digits), or from a JVERSION line together with the JT or JI line after it.
        /// </summary>
        [Theory]
        [InlineData("$>JT,DF2,x\r\n", "Eclipse")]
        [InlineData("$>JT,SX2a,x\r\n", "Crescent Vector")]
        [InlineData("$>JI,123456,A,B,C,D,E,1\r\n", "Crescent")]
        [InlineData("$>JI,1900001,A,B,C,D,E,1\r\n", "Eclipse II")]
        [InlineData("$>JVERSION,RVS\r\n$>JT,DF3,x\r\n", "R300 SERIES")]
        [InlineData("$>JVERSION,RVS\r\n$>JI,123456,A,B,C,D,E,1\r\n", "R100 SERIES")]
        [InlineData("$>JVERSION,S320\r\n$>JI,123456,A,B,C,D,E,1\r\n", "S320")]
        public void TheReceiverTypeComesFromTheJtTypeTheSerialNumberAndTheVersion(string lines, string receiverType)
        {
            db.BinaryFile = Logs.Write(Path.Combine(folder, "rx.bin"), lines);

            Assert.Equal(receiverType, db.RxType);
        }

        [Fact]
        public void AReadOnlyLogIsRead()
        {
            string path = Logs.Write(Path.Combine(folder, "site1.bin"), Logs.Header);
            File.SetAttributes(path, FileAttributes.ReadOnly);

            // The log is read as a user whom the read-only file denies writing, so the read must
            // not ask for write access.
            Ui.AsNobody(delegate { db.BinaryFile = path; });

            Assert.Equal("ROOF", db.SiteName);
        }

        [Fact]
        public void ThePositionIsReadWithADecimalPointInACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so a culture-dependent parse of "4807.038" would
            // go wrong.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                db.BinaryFile = Logs.Write(Path.Combine(folder, "site1.bin"), Logs.Header);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // 4807.038 is 48° 7.038', and 7.038 / 60 = 0.1173; the output keeps a decimal point in
            // any culture.
            Assert.Equal("48.1173000000", db.ApproxLatitude);
            Assert.Equal("11.5166666667", db.ApproxLongitude);
            // The GGA altitude plus the geoid separation: 545.4 + 46.9 = 592.3.
            Assert.Equal("592.3000", db.ApproxHeight);
        }

        [Fact]
        public void LinesAfterACarriageReturnFollowedByACombiningMarkAreStillRead()
        {
            string path = Path.Combine(folder, "pond.bin");
            byte[] head = System.Text.Encoding.ASCII.GetBytes("$>JI,7654321,A,B,C,D,E,3.1Xy07\r\n$>JSITERECORD,POND,0.500,x,x,HEMA42           NONE\r\n$BIN");
            // Type 96, length 4, then a four-byte payload that starts with a carriage return; the
            // reader has to skip the payload by its length rather than take that byte as a line
            // end.
            byte[] record = { 96, 0, 4, 0, 0x0D, 0xCC, 0xB3, 0x78 };
            byte[] tail = System.Text.Encoding.ASCII.GetBytes("\r\n$GPGGA,101010,1015.000,N,02030.000,E,1,08,0.9,10.0,M,5.0,M,,*47\r\n");
            File.WriteAllBytes(path, head.Concat(record).Concat(tail).ToArray());

            db.ReadInBinaryFile(path);

            Assert.Equal("POND", db.SiteName);
            // 1015.000 is 10° 15', so 10.25; 02030.000 is 20° 30', so 20.5; the height is 10.0 +
            // 5.0.
            Assert.Equal("10.2500000000", db.ApproxLatitude);
            Assert.Equal("20.5000000000", db.ApproxLongitude);
            Assert.Equal("15.0000", db.ApproxHeight);
            Assert.True(db.ContainsBin96);
        }

        [Fact]
        public void NmeaCoordinatesBecomeSignedDecimalDegrees()
        {
            Assert.Equal(48.1173, db.ConvertLatToDD("4807.038", "N"), 6);
            Assert.Equal(-48.1173, db.ConvertLatToDD("4807.038", "S"), 6);
            // Longitudes carry three degree digits: 011 plus 31.000 / 60 = 0.516667, negated for
            // W.
            Assert.Equal(-11.516667, db.ConvertLongToDD("01131.000", "W"), 6);
            // An empty value gives 0 whatever the hemisphere letter.
            Assert.Equal(0, db.ConvertLatToDD("", "X"));
            // A latitude letter on a longitude throws instead of picking a sign.
            Assert.Throws<FormatException>(() => db.ConvertLongToDD("01131.000", "N"));
        }

        [Theory]
        [InlineData(new ushort[] { 96 }, "L1 ONLY", "From File", false)]
        [InlineData(new ushort[] { 76 }, "L1/L2", "From File", false)]
        [InlineData(new ushort[0], "Include All Data", "From File", false)]
        [InlineData(new ushort[] { 76, 96, 66 }, "L1/L2", "Yes", true)]
        public void TheFrequencyAndGlonassRowsFollowTheLogsRecordTypes(ushort[] recordTypes, string mode, string required, bool glonassRow)
        {
            // Record 96 alone gives L1 ONLY, 76 gives L1/L2 and no records give Include All Data.
            // Adding 66 marks the frequency row "Yes" and adds the GLONASS output row.
            db.BinaryFile = Logs.Write(Path.Combine(folder, "site.bin"), Logs.Header, recordTypes);

            // A new view builds its rows from the database as it now stands.
            CustomRowCollection rows = Ui.Field<PropertiesControlView>(new ConfigControlView(), "propertiesControlView1").Rows;

            CustomRow frequency = rows.Single(r => r.Name == "L1L2Mode");
            Assert.Equal(mode, frequency.Items[1].Text);
            Assert.Equal(required, frequency.Items[2].Text);
            Assert.Equal(mode, db.L1L2Mode);
            Assert.Equal(glonassRow, rows.Any(r => r.Name == "GlonassNavOutputFile"));
        }

        [Fact]
        public void SeveralLogsLeaveTheOutputNamesToTheConversion()
        {
            string first = Logs.Write(Path.Combine(folder, "a.bin"), Logs.Header);
            string second = Logs.Write(Path.Combine(folder, "b.bin"), Logs.Header);
            // Several logs are given as one string, split at ';'.
            db.BinaryFile = first + ";" + second;

            new ConfigControlView().propertiesControlView1_Bind();

            // No single name fits every log, so each output is left as AUTO.
            Assert.Equal("AUTO", db.ObsFile);
            Assert.Equal("AUTO", db.NavFile);
            Assert.Equal("AUTO", db.GlonassNavOutputFile);
        }
    }
}
