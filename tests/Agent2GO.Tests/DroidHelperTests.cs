/*
 * Tests of the Android helpers that need no logged-in app. They cover a serialization round trip
 * with its empty and null cases, decimal parsing that ignores the thread culture, and reading
 * server XML into a DataSet. The last test writes and reads back the three parameter files in the
 * personal folder.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using Agent2GO.Droid;
using Xunit;

namespace Agent2GO.Tests
{
    public class DroidHelperTests
    {
        [Fact]
        public void CompressedPayloadRoundTripsAndEmptyMeansNull()
        {
            // The mixed element types check that a string, a boxed int and a byte array each
            // survive the round trip.
            var list = new ArrayList { "a", 1, new byte[] { 1, 2 } };

            var back = (ArrayList)DeCompression.ToObject(DeCompression.ToByteArray(list));

            Assert.Equal("a", back[0]);
            Assert.Equal(1, back[1]);
            Assert.Equal(new byte[] { 1, 2 }, back[2]);
            // Null serializes to an empty array, and an empty array deserializes back to null, so
            // the two edge cases map onto each other.
            Assert.Empty(DeCompression.ToByteArray(null));
            Assert.Null(DeCompression.ToObject(new byte[0]));
        }

        [Fact]
        public void StringToDoubleTakesCommaOrPointInAnyCulture()
        {
            // The thread culture is saved because the loop changes it.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                foreach (var name in new[] { "en-US", "tr-TR" })
                {
                    // en-US uses a point and tr-TR a comma as decimal separator, so in each
                    // culture one of the two strings is in the foreign form and must still give
                    // 41.0125.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    Assert.Equal(41.0125, DataTools.StringToDouble("41.0125"));
                    Assert.Equal(41.0125, DataTools.StringToDouble("41,0125"));
                }
            }
            finally
            {
                // The culture is restored so later tests on this thread parse with the original
                // one.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StringToDataSetReadsTheServersRows()
        {
            var ds = DataTools.StringToDataSet("<NewDataSet><Table><ID>7</ID><DSC>Depo</DSC></Table><Table><ID>8</ID><DSC>Ofis</DSC></Table></NewDataSet>");

            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Assert.Equal("Ofis", ds.Tables[0].Rows[1]["DSC"]);
        }

        [Fact]
        public void SavedParametersAreReadBack()
        {
            var p = new ParameterSaveAndLoad();
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            try
            {
                p.SaveParameters("ali", "127.0.0.1:8080", "gizli");
                p.SaveUserParameters(5, true, 2);
                p.SaveAzureTags(new[] { "u1", "c1" });

                // Each file holds its values joined by '|'. The boolean is written as 1, so saving
                // 5, true and 2 reads back as "5|1|2".
                Assert.Equal("ali|127.0.0.1:8080|gizli", p.LoadParameters());
                Assert.Equal("5|1|2", p.LoadUserParameters());
                Assert.Equal(new[] { "u1", "c1" }, p.GetAzureTags());
            }
            finally
            {
                // The files are deleted even on failure so that start-up tests do not read these
                // values.
                foreach (var f in new[] { "params.txt", "uparams.txt", "tags.txt" })
                    File.Delete(Path.Combine(dir, f));
            }
        }
    }
}
