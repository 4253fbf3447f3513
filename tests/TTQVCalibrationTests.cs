/*
 * xUnit tests call TTQVCalibration.GetScale directly and run Program.Main end to end. A full
 * argument set must write a .cal file whose key=value lines match the tile bounds, and a short
 * argument list must write nothing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using gMapMaker;
using gMapMaker.Utils;
using Xunit;

namespace gMapMaker.Tests
{
    public class TTQVCalibrationTests
    {
        [Fact]
        public void GetScaleCoversZoomsInsideAndOutsideItsTable()
        {
            // Zoom 12 maps to 100000, and zooms 0 and 18 yield 0.
            Assert.Equal(100000u, TTQVCalibration.GetScale(12));
            Assert.Equal(0u, TTQVCalibration.GetScale(0));
            Assert.Equal(0u, TTQVCalibration.GetScale(18));
        }

        [Fact]
        public void MainWritesCalibrationFileBesideImage()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formats decimals with a comma, so the string and invariant-culture checks
            // below prove that coordinates are written with a point.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // At zoom 12, n is 4096, so west is 2200/4096*360-180 = 13.359375 and east is the
                // right edge of tile 2201: 2202/4096*360-180 = 13.53515625.
                int result = Program.Main(new[] { Path.Combine(folder, "area.v2.png"), "512", "512", "12", "2200", "1343", "2201", "1344" });

                Assert.Equal(0, result);
                // The value is the third part after splitting on '=', so every line that is not a
                // comment needs two '=' characters, or the lookup throws.
                var values = File.ReadAllLines(Path.Combine(folder, "area.v2.cal"))
                    .Where(parLine => !parLine.StartsWith(";"))
                    .Select(parLine => parLine.Split('=', 3))
                    .ToDictionary(parParts => parParts[0].Trim(), parParts => parParts[2].Trim());
                Assert.Equal("area", values["name"]);
                Assert.Equal("13.53515625", values["ost"]);
                Assert.Equal("13.359375", values["west"]);
                Assert.Equal("100000", values["scale_map"]);
                Assert.Equal("512", values["map_w"]);
                Assert.Equal("512", values["map_h"]);
                // Latitudes come from atan and sinh, so they are compared with a tolerance, while
                // longitudes match exactly as strings.
                const double top = 52.536273041459474, bottom = 52.42922227795512;
                Assert.Equal(top, double.Parse(values["nord"], CultureInfo.InvariantCulture), 1e-9);
                Assert.Equal(bottom, double.Parse(values["sued"], CultureInfo.InvariantCulture), 1e-9);
                Assert.Equal(top, double.Parse(values["c1_lat"], CultureInfo.InvariantCulture), 1e-9);
                Assert.Equal(top, double.Parse(values["c2_lat"], CultureInfo.InvariantCulture), 1e-9);
                Assert.Equal(bottom, double.Parse(values["c3_lat"], CultureInfo.InvariantCulture), 1e-9);
                Assert.Equal(bottom, double.Parse(values["c4_lat"], CultureInfo.InvariantCulture), 1e-9);
                Assert.Equal("13.359375", values["c1_lon"]);
                Assert.Equal("13.53515625", values["c2_lon"]);
                Assert.Equal("13.359375", values["c3_lon"]);
                Assert.Equal("13.53515625", values["c4_lon"]);
            }
            finally
            {
                // The culture and the temporary folder are restored even when an assertion fails.
                CultureInfo.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MainWithTooFewArgumentsWritesNothing()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Assert.Equal(1, Program.Main(new[] { Path.Combine(folder, "area.png"), "512", "512" }));
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
