/*
 * Exercises the configuration registry, settings, user database, logs, curve drawing and protocol
 * parsing of the CFM library with xUnit facts. The helpers build device bytes by hand. Frame wraps
 * a text body into a checksummed text frame, and CurveFrame assembles a binary run curve with a
 * length byte and a trailing byte sum. These bytes feed ResponseParser and CommHandlers the same
 * way bytes read from a device would. Tests that reach the configuration folder call
 * TestSetup.ConfigurationDir first, and each SQLite test takes its own fresh file. Tests that
 * change the process-wide CfmSettings.Instance or CommHandlers.IgnoreChecksum put the old values
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>
    /// What tests that reach the configuration folder call first, any number of times.
    /// </summary>
    public static class TestSetup
    {
        /// <summary>
        /// CfmRegistry.DirPath is worked out once per process from ForceViewRegistry.StartupPath:
        /// it becomes a fresh temp folder, so no run sees another's devices or users.
        /// </summary>
        public static string ConfigurationDir()
        {
            // Only the first call in the process creates a folder. Later calls find StartupPath
            // already set and just return the same directory.
            if (ForceViewRegistry.StartupPath == null)
                ForceViewRegistry.StartupPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fv-" + Guid.NewGuid().ToString("N"))).FullName;
            return CfmRegistry.DirPath;
        }
    }

    public class LibraryTests
    {
        private static string Frame(string body)
        {
            // The frame starts with STX (0x02), and that byte is counted in the checksum below.
            string text = '\x02' + body;
            // The checksum is the sum of every character, masked to its low six bits and ORed with
            // 0x20, so it lands in 0x20..0x5F. For body "A": 0x02 + 0x41 = 0x43, then & 0x3F =
            // 0x03, then | 0x20 = 0x23, which is '#'.
            return text + (char)((text.Sum(c => c) & 0x3F) | 0x20) + "\r";
        }

        private static IResponse Parse(string frame)
        {
            // AutoParse chooses the response type from the frame's bytes, so callers cast the
            // result to the type they expect.
            return ResponseParser.AutoParse(CommOps.GetBytes(frame));
        }

        /// <summary>A binary run curve frame (CR) with the test result and samples given.</summary>
        private static byte[] CurveFrame(byte channel, ushort result, ushort[] samples)
        {
            // The header is 89 bytes. The channel goes in byte 0 and the test result goes
            // big-endian in bytes 7 and 8; every other header byte stays zero.
            var header = new byte[89];
            header[0] = channel;
            header[7] = (byte)(result >> 8);
            header[8] = (byte)result;
            // Index 2 is a placeholder for the length byte, which is filled in once the samples
            // are added.
            var frame = new List<byte> { 0x01, 0, 0, (byte)'C', (byte)'R', 0x01 };
            frame.AddRange(header);
            foreach (ushort s in samples)
                frame.AddRange(new[] { (byte)(s >> 8), (byte)s });
            // The +1 counts the checksum byte added next, so the length covers the whole frame.
            // With Ramp the frame is 6 + 89 + 80 = 175 bytes, so the length byte is 176. The cast
            // to byte only holds frames of up to 255 bytes.
            frame[2] = (byte)(frame.Count + 1);
            // The checksum is the low byte of the sum of every earlier byte, including the length
            // byte. That is why the length must be set first.
            frame.Add((byte)frame.Sum(b => b));
            return frame.ToArray();
        }

        /// <summary>
        /// Forty samples rising by 100 each, from 0 up to 3900.
        /// </summary>
        private static readonly ushort[] Ramp = Enumerable.Range(0, 40).Select(i => (ushort)(i * 100)).ToArray();

        /// <summary>
        /// The settings go through text frames and the parser, so the entry holds the same parsed
        /// types a device would produce.
        /// </summary>
        private static CfmLogEntry Entry(byte channel)
        {
            // Cloning keeps the shared default untouched when the channel number is set.
            IChannelSettings cs = ChannelSettings.Default.Clone();
            cs.Channel = channel;
            return new CfmLogEntry
            {
                ChannelSettings = ((ChannelSettingsResponse)Parse(Frame("SCFF" + cs))).Settings,
                DeviceSettings = ((DeviceSettingsResponse)Parse(Frame("SDFF" + DeviceSettings.Default))).Settings,
                Mode = new ModeResponse(channel, Mode.NoLearn),
                RunCurve = ResponseParser.Curve(CurveFrame(channel, 0, Ramp)),
                SensorUnits = "N",
            };
        }

        /// <summary>A fresh path for an SQLite file, with the native library in reach.</summary>
        private static string SqliteFile(string extension)
        {
            // Only a path is made here; the file is created later by whoever opens it.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        private static List<IResponse> Feed(ByteBuilder builder, byte[] bytes)
        {
            // The builder keeps any incomplete frame between calls. Reusing one builder continues
            // a byte stream, and a new builder starts clean.
            return CommHandlers.FindResponses(null, builder, new BufferEventArgs(bytes, 0, bytes.Length)).Cast<IResponse>().ToList();
        }

        [Fact]
        public void RegistrySavesAndReloadsWithChannelSettings()
        {
            TestSetup.ConfigurationDir();
            var saved = new CfmRegistry(41) { RangeUnits = "N", LogPath = "/logs/line1.fvdb" };
            saved.ChannelSettings.Add(new CfmChannelRegistry { Name = "Press", ProfilePath = "a.prf", UsePopup = true, PopupLocation = new Point(30, 40) });
            saved.ChannelSettings.Add(new CfmChannelRegistry { Name = "Crimp", PopupSize = new Size(300, 200) });
            saved.Save();

            // A second instance for the same device id has to get its values from what Save wrote.
            var loaded = new CfmRegistry(41);
            loaded.Reload();

            Assert.Equal("N", loaded.RangeUnits);
            Assert.Equal("/logs/line1.fvdb", loaded.LogPath);
            // The channel entries come back in the order they were added.
            Assert.Equal(new[] { "Press", "Crimp" }, loaded.ChannelSettings.Select(c => c.Name));
            Assert.Equal("a.prf", loaded.ChannelSettings[0].ProfilePath);
            Assert.True(loaded.ChannelSettings[0].UsePopup);
            Assert.Equal(new Point(30, 40), loaded.ChannelSettings[0].PopupLocation);
            Assert.Equal(new Size(300, 200), loaded.ChannelSettings[1].PopupSize);
        }

        [Fact]
        public void DeviceIdsListEverySavedDevice()
        {
            TestSetup.ConfigurationDir();
            new CfmRegistry(3).Save();
            new CfmRegistry(12).Save();

            // Contains is used rather than an exact list because other tests in the process save
            // devices into the same folder.
            Assert.Contains(3, CfmRegistry.GetDeviceIds());
            Assert.Contains(12, CfmRegistry.GetDeviceIds());
        }

        [Fact]
        public void CfmSettingsSaveAndReload()
        {
            TestSetup.ConfigurationDir();
            CfmSettings settings = CfmSettings.Instance;
            int thickness = settings.LineThickness;
            bool grid = settings.YGrid;
            settings.LineThickness = thickness + 2;
            settings.YGrid = !grid;
            settings.Save();
            // The values are reverted in memory before Reload, so the asserts prove they came from
            // the saved file.
            settings.LineThickness = thickness;
            settings.YGrid = grid;

            settings.Reload();

            Assert.Equal(thickness + 2, settings.LineThickness);
            Assert.Equal(!grid, settings.YGrid);
            // The original values are restored and saved, because the settings instance and its
            // file are shared by the whole process.
            settings.LineThickness = thickness;
            settings.YGrid = grid;
            settings.Save();
        }

        [Fact]
        public void UserDatabaseKeepsAddedEditedAndRemovedUsers()
        {
            string path = SqliteFile(".db");
            using (var db = new CfmUserDatabase(path))
            {
                // A new database holds exactly the admin and default users, in that order.
                Assert.Equal(new[] { CfmUser.AdminUsername, CfmUser.DefaultUsername }, db.Users.Select(u => u.Username));
                db.QueueAdd(new CfmUser { Username = "anna", Password = "one", Learn = true });
                // Queue calls only stage a change; Commit writes it.
                db.Commit();
            }

            using (var db = new CfmUserDatabase(path))
            {
                CfmUser anna = db.GetUser("anna", "one");
                Assert.True(anna.Learn);
                Assert.False(anna.Configuration);
                Assert.Null(db.GetUser("anna", "two"));
                anna.Password = "two";
                anna.Configuration = true;
                db.QueueUpdate(anna);
                db.Commit();
                // Once the update is committed, the old password no longer matches.
                Assert.Null(db.GetUser("anna", "one"));
                Assert.True(db.GetUser("anna", "two").Configuration);
                // No Commit follows. The third open still finds anna gone and two users left, so
                // the queued removal is kept when the database is disposed.
                db.QueueRemove(db.Users.Single(u => u.Username == "anna"));
            }

            // The calibration user's password is the setting's, in its own case.
            string calibration = CfmSettings.Instance.CalibrationPassword;
            CfmSettings.Instance.CalibrationPassword = "Bench-7";
            try
            {
                using (var db = new CfmUserDatabase(path))
                {
                    Assert.Null(db.GetUser("anna"));
                    Assert.Equal(2, db.Users.Count);
                    Assert.Same(db.CalibUser, db.GetUser(CfmUser.CalibUsername, "Bench-7"));
                    // The match is case-sensitive.
                    Assert.Null(db.GetUser(CfmUser.CalibUsername, "BENCH-7"));
                    // The earlier setting stops working as soon as the setting changes.
                    Assert.Null(db.GetUser(CfmUser.CalibUsername, calibration));
                }
            }
            finally
            {
                CfmSettings.Instance.CalibrationPassword = calibration;
            }
        }

        [Fact]
        public void UserDatabaseRefusesDuplicateNamesAndRemovingAdminOrDefault()
        {
            using (var db = new CfmUserDatabase(SqliteFile(".db")))
            {
                Assert.Throws<ArgumentException>(() => db.QueueAdd(new CfmUser { Username = CfmUser.AdminUsername }));
                // Users[0] and Users[1] are the admin and default users, so both removals are
                // refused.
                Assert.Throws<ArgumentException>(() => db.QueueRemove(db.Users[0]));
                Assert.Throws<ArgumentException>(() => db.QueueRemove(db.Users[1]));
                Assert.Equal(2, db.Users.Count);
            }
        }

        [Fact]
        public void DbLogWritesCurveEntriesAndReadsThemBack()
        {
            string path = SqliteFile(CfmLogger.LogExtension);

            // The static Write creates the log from the list and reports success.
            Assert.True(CfmDbLog.Write(path, new List<CfmLogEntry> { Entry(1), Entry(2) }));
            int maxRecs;
            List<CfmLogEntry> read = CfmLogger.Read(path, out maxRecs);

            // Ids are numbered from 1 in write order.
            Assert.Equal(new[] { 1, 2 }, read.Select(e => e.Id));
            Assert.Equal(new ushort[] { 1, 2 }, read.Select(e => e.ChannelSettings.Channel));
            Assert.Equal(Ramp, read[1].RunCurve.Data);
            Assert.Equal(Mode.NoLearn, read[0].Mode.Mode);
            Assert.Equal("N", read[0].SensorUnits);
            // The timestamp is set at write time, so it only has to fall within a minute of now.
            Assert.InRange(read[0].DateTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ResumedLogContinuesIdsAndCommentsTheChannelsLastEntry()
        {
            string path = SqliteFile(CfmLogger.LogExtension);
            // The log starts with one entry, id 1 on channel 1.
            CfmDbLog.Write(path, new List<CfmLogEntry> { Entry(1) });

            using (var log = new CfmDbLog(path))
            {
                // Resume carries on the existing numbering, so the two appends get ids 2 and 3.
                log.Resume();
                log.Append(Entry(1));
                log.Append(Entry(2));
                // The comment and class id 3 go on channel 1's latest entry, which is id 2 rather
                // than the first entry.
                log.Append("bent pin", 3, 1);
                log.Stop();
            }
            List<CfmLogEntry> read = CfmDbLog.Read(path);

            Assert.Equal(new[] { 1, 2, 3 }, read.Select(e => e.Id));
            Assert.Equal(new[] { "", "bent pin", "" }, read.Select(e => e.Comment));
            Assert.Equal(3, read[1].ClassID);
        }

        /// <summary>Gives the curve to a channel's CurveImage and returns the colours painted on its bitmap.</summary>
        private static HashSet<int> Draw(ushort result, out CurveImageColors colors)
        {
            TestSetup.ConfigurationDir();
            // The model reads the registry from the folder set up above.
            using (var model = new CfmDeviceModel(901, true))
            {
                var channel = new CfmChannel(1);
                model.AddChannel(channel);
                CurveImage image = channel.CurveImage;
                // The result sits in header bytes 7 and 8, and it decides which colour the curve
                // is drawn in.
                image.RunCurve = ResponseParser.Curve(CurveFrame(1, result, Ramp));
                using (var target = new Bitmap(image.Width, image.Height))
                    image.DrawToBitmap(target, new Rectangle(Point.Empty, image.Size));
                Bitmap drawn = image.State.Bitmap;
                colors = ((CurveImageState)image.State).Colors;
                var painted = new HashSet<int>();
                // Every pixel's ARGB value is collected, so a colour counts if it appears
                // anywhere.
                for (int x = 0; x < drawn.Width; x++)
                    for (int y = 0; y < drawn.Height; y++)
                        painted.Add(drawn.GetPixel(x, y).ToArgb());
                return painted;
            }
        }

        [Fact]
        public void CurveImageDrawsItsRunCurve()
        {
            CurveImageColors colors;
            HashSet<int> painted = Draw(0, out colors);

            // A zero result draws in the normal colour only.
            Assert.Contains(colors.RunCurve.ToArgb(), painted);
            Assert.DoesNotContain(colors.RunCurveGrossFail.ToArgb(), painted);
        }

        [Fact]
        public void CurveImageDrawsAGrossFailureInItsColour()
        {
            CurveImageColors colors;
            // Setting these two result flags switches the whole curve to the gross-fail colour.
            HashSet<int> painted = Draw((ushort)(TestResult.GrossPeakUT | TestResult.SigmaPeakUT), out colors);

            Assert.Contains(colors.RunCurveGrossFail.ToArgb(), painted);
            Assert.DoesNotContain(colors.RunCurve.ToArgb(), painted);
        }

        [Fact]
        public void CommHandlersRefuseAWrongChecksumUnlessIgnored()
        {
            string good = Frame("SMFF21");
            // The checksum is the character just before "\r", and flipping its low bit breaks the
            // match.
            byte[] bad = CommOps.GetBytes(good.Substring(0, good.Length - 2) + (char)(good[good.Length - 2] ^ 1) + "\r");

            Assert.IsType<ModeResponse>(Feed(new ByteBuilder(), CommOps.GetBytes(good)).Single());
            // A fresh builder each time keeps bytes from one feed out of the next.
            Assert.Empty(Feed(new ByteBuilder(), bad));
            CommHandlers.IgnoreChecksum = true;
            try
            {
                Assert.IsType<ModeResponse>(Feed(new ByteBuilder(), bad).Single());
            }
            finally
            {
                // IgnoreChecksum is static, so it is always reset here, even if the assert fails.
                CommHandlers.IgnoreChecksum = false;
            }
        }

        [Fact]
        public void AtcBatchStoppedAfterItCompletedKeepsItsMeanPeak()
        {
            var chan = new CfmChannel(1);
            var curve = (BinaryCurveResponse)ResponseParser.Curve(CurveFrame(1, 0, Ramp));
            // Both updates use the same curve with a target peak of 100, so the mean is exactly
            // 100.
            curve.TargPeakConv = 100;
            // A batch value of 2 means the two updates below complete the batch.
            chan.BatchValue = 2;
            chan.ATCStatisticsUpdate(curve, 1);
            chan.ATCStatisticsUpdate(curve, 2);
            Assert.Equal(100f, chan.MeanPeakValue);

            // The stop call carries no curve. The mean from the completed batch must survive it.
            chan.ATCStatisticsUpdate(null, -1, true);
            Assert.Equal(100f, chan.MeanPeakValue);
        }

        [Fact]
        public void RegionSearchesWithoutAMatchEndAtTheLastPointOfAWideCurve()
        {
            // Points are spaced 4 pixels apart, so the curve is 156 pixels wide, and each y is the
            // sample value.
            var data = new CurveData { Curve = ResponseParser.Curve(CurveFrame(1, 0, Ramp)), Points = Ramp.Select((s, i) => new Point(i * 4, s)).ToArray() };

            CurveImageState.FindVIndexes(data, 10, 1000);
            // When nothing matches, the end index lands on the last point, which is 39 for Ramp's
            // 40 samples.
            Assert.Equal(Ramp.Length - 1, data.VIndex2);
            CurveImageState.FindR2Indexes(data, 10, 1000);
            Assert.Equal(Ramp.Length - 1, data.HIndex2);
        }

        [Fact]
        public void CommHandlersSkipGarbageAndJoinACurveSplitAcrossReads()
        {
            byte[] curve = CurveFrame(2, 0, Ramp);
            var builder = new ByteBuilder();

            // This read holds two garbage bytes, a full text frame and the first 50 bytes of the
            // curve. Only the mode response comes out; the partial curve waits in the builder.
            var first = Feed(builder, new byte[] { 0x55, 0x13 }.Concat(CommOps.GetBytes(Frame("SMFF21"))).Concat(curve.Take(50)).ToArray());
            // The rest of the curve completes the frame held in the builder.
            var second = Feed(builder, curve.Skip(50).ToArray());

            Assert.IsType<ModeResponse>(first.Single());
            var parsed = Assert.IsType<BinaryCurveResponse>(second.Single());
            Assert.Equal(2, parsed.Channel);
            Assert.Equal(Ramp, parsed.Data);
            // Nothing is left over once the curve is parsed.
            Assert.Equal(0, builder.Length);
            // A binary header whose length reads zero is skipped like other garbage.
            Assert.Empty(Feed(builder, new byte[] { 0x01, 0x00, 0x00 }));
            // The same builder still parses a normal frame after skipping the bad header.
            Assert.IsType<ModeResponse>(Feed(builder, CommOps.GetBytes(Frame("SMFF21"))).Single());
        }
    }
}
