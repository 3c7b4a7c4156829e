/*
 * Tests the layers under the main window on their own. Raw bytes go into the frame decoder, model
 * names go into the instrument angles, language keys must each have text, and the settings file is
 * created and completed. Every decoded frame raised through the static TrasferDataFromInstument
 * event is recorded into the events list, which starts empty for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Communication;
using Gloss_Global;
using Xunit;
using static Gloss.Tests.TestWindow;

namespace Gloss.Tests
{
    /// <summary>The parts below the window: frames in, the language, the settings.</summary>
    public class PartsTests : IDisposable
    {
        /// <summary>
        /// Each entry holds the protocol type, the success flag and the decoded object, in the
        /// order the frames were decoded.
        /// </summary>
        readonly List<object[]> events = new List<object[]>();

        public PartsTests()
        {
            // The event is static, so every instance subscribes here and must unsubscribe in
            // Dispose. Otherwise earlier instances would keep recording frames.
            MyDelegateEvent.TrasferDataFromInstument += Record;
        }

        public void Dispose()
        {
            MyDelegateEvent.TrasferDataFromInstument -= Record;
        }

        void Record(ProtocolType type, bool isOk, object obj)
        {
            events.Add(new[] { type, isOk, obj });
        }

        [Fact]
        public void TwoFramesInOneReadAreBothDecoded()
        {
            // Both frames go in as a single read and must come out as two events, in order. 0xFF,
            // 0xFF decodes to an empty angle.
            Receive(Frame(0xA4, 0x01, 0xF4, 0x03, 0x20, 0xFF, 0xFF), Frame(0xA4, 0x02, 0x58, 0xFF, 0xFF, 0x03, 0x84));

            Assert.Equal(2, events.Count);
            MeasurementParameters first = (MeasurementParameters)events[0][2], second = (MeasurementParameters)events[1][2];
            Assert.Equal(ProtocolType.pro_TestMCU_PC, events[0][0]);
            Assert.Equal(new double?[] { 50.0, 80.0, null }, new[] { first.Degree20, first.Degree60, first.Degree85 });
            Assert.Equal(new double?[] { 60.0, null, 90.0 }, new[] { second.Degree20, second.Degree60, second.Degree85 });
        }

        [Fact]
        public void AFrameSplitOverTwoReadsIsDecodedOnceAndTheBufferEmptied()
        {
            byte[] frame = Frame(0xA7, 0x00, 0x01, 0x00, 0x04);
            byte[] rest = new byte[1];
            // rest is passed by reference into both calls, so the second read can complete the
            // four bytes held from the first.
            DataDisp.CenterSwitch(frame.Take(4).ToArray(), 4, ref rest);
            Assert.Empty(events);
            DataDisp.CenterSwitch(frame.Skip(4).ToArray(), frame.Length - 4, ref rest);

            Assert.Single(events);
            Assert.Equal(5, events[0][2]);
            // Once the frame is decoded, nothing is left over and the buffer is back to its single
            // byte.
            Assert.Single(rest);
        }

        [Fact]
        public void AFrameWithABadChecksumIsSkippedAndTheNextDecoded()
        {
            byte[] bad = Frame(0xA3, 0x01);
            // Flipping every bit of the checksum byte makes the first frame fail its check.
            bad[bad.Length - 1] ^= 0xFF;
            Receive(bad, Frame(0xA3, 0x00));

            Assert.Single(events);
            // The frame that follows still decodes: a zero payload is reported as not OK with no
            // object.
            Assert.Equal(new object[] { ProtocolType.pro_ModifyCalibrationValuesMCU_PC, false, null }, events[0]);
        }

        [Fact]
        public void TheModelNameSetsTheAnglesBeforeItIsReported()
        {
            ProtocolType type = ProtocolType.pro_Null;
            string middle = null;
            // The handler copies the middle angle at the moment of the event, which proves the
            // angles were already set.
            TrasferDataToUI seen = (t, ok, obj) => { type = t; middle = FileGlobal.InstrumentInfo[2]; };
            MyDelegateEvent.TrasferDataFromInstument += seen;
            try
            {
                Receive(Frame(0xA1, System.Text.Encoding.ASCII.GetBytes("WG75")));
                Assert.Equal(ProtocolType.ReturnInstrumentName, type);
                Assert.Equal("75", middle);

                // A name followed by a bracketed list reports only the part before the bracket.
                // The list's four items become the instrument information.
                Receive(Frame(0xA1, System.Text.Encoding.ASCII.GetBytes("GX(Three,20,45,85)")));
                Assert.Equal("GX", events.Last()[2]);
                Assert.Equal(new[] { "Three", "20", "45", "85" }, FileGlobal.InstrumentInfo);
            }
            finally
            {
                MyDelegateEvent.TrasferDataFromInstument -= seen;
            }
        }

        [Fact]
        public void EveryKeyOfTheLanguageResourcesHasText()
        {
            // The generated resource class exposes each text as a static non-public string
            // property. The six extra keys are looked up by name elsewhere and so are not among
            // those properties.
            Type generated = typeof(Language.LanguageInit).Assembly.GetType("Language.LanguageTxt");
            string[] keys = generated.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(string)).Select(p => p.Name)
                .Concat(new[] { "Degree45_Grid", "Degree75_Grid", "DegreeGap45_Grid", "DegreeGap75_Grid", "InstrumentTypes_WG60", "InstrumentTypes_WG60G" }).ToArray();

            // 165 is the count of generated keys plus the six extras, so adding or removing a
            // resource changes it.
            Assert.Equal(165, keys.Length);
            Assert.DoesNotContain(keys, key => Text(key) == null);
            Assert.Equal("60° gloss", Text("Degree60_Grid"));
        }

        [Fact]
        public void SettingsAreCreatedWithDefaultsAndMissingKeysAdded()
        {
            string start = Path.Combine(Path.GetTempPath(), "gloss-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            FileGlobal.StartupPath = start;
            new ReadWriteSysPra();
            // With no settings file, constructing ReadWriteSysPra writes one with default
            // tolerances and reads them back.
            Assert.Contains("[Tolerance]\nDegree20=10.0", Ini);
            Assert.Equal(10.0, FileGlobal.toleranceInfo.Degree85);
            Assert.Equal(100, FileGlobal.autoTestTimes);

            // The new file holds only the Times section, so the tolerance keys and others are
            // missing.
            File.WriteAllText(Path.Combine(start, "SysIni", "config.ini"), "[Times]\nAutoTestSecond=3.5\nAutoTestTimes=7\n");
            new ReadWriteSysPra();
            Assert.Equal(3.5, FileGlobal.autoTestSecond);
            Assert.Equal(7, FileGlobal.autoTestTimes);
            // A tolerance missing from the file is read as empty, not as the default of 10.
            Assert.Null(FileGlobal.toleranceInfo.Degree20);
            // Missing keys are written back with empty values.
            Assert.Contains("Department=", Ini);

            // A value longer than the buffer is cut to the size given, less one.
            Assert.Equal("3", new windowsApi().GetSysInitFile("Times", "AutoTestSecond", new System.Text.StringBuilder(2), 2, "", Path.Combine(start, "SysIni", "config.ini")));
        }
    }
}
