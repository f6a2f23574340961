/*
 * Makes receiver logs in fresh temporary folders. Each log starts with text lines that RinexDB
 * reads settings from and goes on with "$BIN" records. These are either placeholder records whose
 * type alone matters or record-96 observation records that convbin can convert. FreshDb resets the
 * one shared RinexDB so each test starts from an empty profile.
 */
using System;
using System.IO;
using System.Text;

namespace RinexTool.Tests
{
    /// <summary>
    /// Writes receiver logs of the lines RinexDB.ReadInBinaryFile reads, and resets the shared
    /// RinexDB between tests.
    /// </summary>
    static class Logs
    {
        /// <summary>
        /// What the tests expect from it: serial 1234567, firmware "WAAS_5.8Aa01" (the JAPP value,
        /// '_', then the last JI field), site ROOF and antenna height 1.250. From the GGA line come
        /// 48.1173° N, 11.5166666667° E and a height of 545.4 + 46.9 = 592.3 m.
        /// </summary>
        public const string Header = "$>JI,1234567,A,B,C,D,E,5.8Aa01\r\n$>JT,DF3,x\r\n$>JAPP,WAAS\r\n" +
            "$>JSITERECORD,ROOF,1.250,x,x,HEMA42           NONE\r\n" +
            "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n";

        public static string Folder()
        {
            // A new random name on each call, so tests never share output files.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The text lines, then one "$BIN" record of each type given.
        /// </summary>
        public static string Write(string path, string lines, params ushort[] recordTypes)
        {
            using (FileStream file = File.Create(path))
            {
                byte[] text = Encoding.ASCII.GetBytes(lines);
                file.Write(text, 0, text.Length);
                foreach (ushort type in recordTypes)
                {
                    // "$BIN", two type bytes (zero here), a length of 4, the four payload bytes
                    // "data", then "\r\n".
                    byte[] record = Encoding.ASCII.GetBytes("$BIN\0\0\x04\0data\r\n");
                    // Overwrites bytes 4 and 5 with the type in the machine's byte order; on a
                    // little-endian machine 96 gives 96, 0.
                    BitConverter.GetBytes(type).CopyTo(record, 4);
                    file.Write(record, 0, record.Length);
                }
            }
            return path;
        }

        /// <summary>
        /// The header lines, then five record-96 messages (one a second) of GPS satellites 3, 7
        /// and 12, which convbin turns into observations.
        /// </summary>
        public static string WriteObservations(string path)
        {
            using (FileStream file = File.Create(path))
            using (BinaryWriter writer = new BinaryWriter(file))
            {
                writer.Write(Encoding.ASCII.GetBytes(Header));
                // Epoch times step by one second from 345600.
                for (int epoch = 0; epoch < 5; epoch++)
                {
                    MemoryStream data = new MemoryStream();
                    BinaryWriter record = new BinaryWriter(data);
                    record.Write((ushort)0);
                    record.Write((ushort)2400);
                    record.Write(345600.0 + epoch);
                    for (uint channel = 0; channel < 12; channel++)
                    {
                        // Channels 0 to 2 carry satellites 3, 7 and 12; the other nine are written
                        // as zeros.
                        uint prn = channel < 3 ? new uint[] { 3, 7, 12 }[channel] : 0;
                        // Distinct for each satellite and epoch: satellite 7 at epoch 2 gives
                        // 21007002.0.
                        double range = prn == 0 ? 0 : 21000000.0 + prn * 1000 + epoch;
                        record.Write(prn == 0 ? 0 : prn | 45 << 8 | 10 << 24);
                        record.Write(prn == 0 ? 0 : 1);
                        record.Write(range);
                        record.Write(range);
                    }
                    byte[] bytes = data.ToArray();
                    // The ushort sum wraps modulo 65536 in C#'s default unchecked context.
                    ushort sum = 0;
                    foreach (byte b in bytes)
                        sum += b;
                    writer.Write(Encoding.ASCII.GetBytes("$BIN"));
                    writer.Write((ushort)96);
                    // The length counts the payload alone, without the checksum.
                    writer.Write((ushort)bytes.Length);
                    writer.Write(bytes);
                    writer.Write(sum);
                    writer.Write(Encoding.ASCII.GetBytes("\r\n"));
                }
            }
            return path;
        }

        public static RinexDB FreshDb()
        {
            RinexDB db = RinexDB.Instance;
            db.Clear();
            // The record flags and DataChanged live on the shared instance, so they are set back
            // here along with the rest.
            db.ContainsBin65 = db.ContainsBin66 = db.ContainsBin76 = db.ContainsBin94 = db.ContainsBin95 = db.ContainsBin96 = false;
            db.DataChanged = false;
            return db;
        }
    }
}
