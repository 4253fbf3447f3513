/*
 * Writes a calibration text file that ties one stitched map image to its geographic bounds, so
 * another program can place the image on a map. A caller first sets the public fields: image path,
 * pixel size, map name and the two corner tiles. It then calls SaveToCalibrationFile, which writes
 * a fixed sequence of "key = number = value" lines in one pass. TopTile supplies the north edge,
 * west edge and zoom, and BottomTile supplies the south and east edges. GetScale turns that zoom
 * into the scale value written as scale_map.
 */
using System;
using System.Globalization;
using System.IO;

namespace gMapMaker.Utils
{
    /// <summary>
    /// Klasse dient zum Speichern der notwendigen Parameter
    /// für Touratech QV Software
    /// </summary>
    class TTQVCalibration
    {

        #region Public Fields
        /// <summary>
        /// Written unchanged as the fname entry, so it names the image file exactly as the caller
        /// gave it.
        /// </summary>
        public string ImageFileFullPath = "";
        /// <summary>
        /// -1 means not set; if it is never assigned, -1 is written as map_w and as the x pixel
        /// coordinate of the right-hand corner points. ImageHeight works the same way for map_h and
        /// the bottom corner points.
        /// </summary>
        public int ImageWidth = -1;
        public int ImageHeight = -1;
        /// <summary>
        /// Only the part before the first dot goes into the name entry, so a file name with an
        /// extension can be passed directly.
        /// </summary>
        public string MapName = "default";
        /// <summary>
        /// Supplies the north latitude, the west longitude and the zoom level for the whole map.
        /// </summary>
        public GMapTile TopTile;
        /// <summary>
        /// Supplies the south latitude and the east longitude, so it should be the tile at the
        /// opposite corner from TopTile.
        /// </summary>
        public GMapTile BottomTile;
        #endregion
        
        #region Public Methods

        /// <summary>
        /// File.CreateText creates the file or overwrites an existing one. The using block disposes
        /// the writer, which flushes what was written, even when an exception escapes to the
        /// caller.
        /// </summary>
        public void SaveToCalibrationFile(string parMapFileFullPath)
        {
            try
            {
                using (StreamWriter sw = File.CreateText(parMapFileFullPath))
                {
                    // Header
                    sw.WriteLine("; Touratech QV Kalibrationsdatei");
                    sw.WriteLine("; ------ Bitte nicht editieren ---------");
                    sw.WriteLine("; Bitte beachten Sie, dass beim Kopieren der Kartendatei auch die dazugehörige"); 
                    sw.WriteLine("; Touratech Kalibrierungsdatei (.CAL) mitkopiert werden muss.");
                    sw.WriteLine("; ");
                    // Written as a comment line in the file's header, using the current culture's
                    // short date format.
                    sw.WriteLine("; Erstellungsdatum: " + DateTime.Now.ToShortDateString());
                    sw.WriteLine("; ");

                    // Contents
                    sw.WriteLine("map_idx = 4 = 1");
                    // Example: "Alps.v2.jpg" gives dotIndex 4 and the name "Alps". A name without
                    // a dot is written whole, and an empty name is written as empty.
                    int dotIndex = MapName.IndexOf('.');
                    sw.WriteLine("name = 10 = {0}", dotIndex >= 0 ? MapName.Substring(0, dotIndex) : MapName);
                    sw.WriteLine("mapno = 10 = ");
                    sw.WriteLine("fname = 10 = {0}", this.ImageFileFullPath);
                    sw.WriteLine("fpath = 10 = ");
                    sw.WriteLine("cdlabel = 10 = ");
                    sw.WriteLine("del = 1 = 0 ");
                    // TopTile and BottomTile must both be set before saving, or these lines throw
                    // NullReferenceException and the file created above is left incomplete.
                    // Coordinates are written with the invariant culture, so the decimal separator
                    // is always a dot.
                    sw.WriteLine("nord = 6 = {0}", TopTile.TopLat.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("sued = 6 = {0}", BottomTile.BottomLat.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("ost = 6 = {0}", BottomTile.RightLong.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("west = 6 = {0}", TopTile.LeftLong.ToString(CultureInfo.InvariantCulture));
                    // Zoom values outside 1 to 17 make GetScale return 0, and that 0 is written
                    // here.
                    sw.WriteLine("scale_map = 6 = {0}", TTQVCalibration.GetScale(TopTile.Zoom));

                    sw.WriteLine("scale_area = 6 = 2.219129E-08");
                    sw.WriteLine("info = 12 =");
                    sw.WriteLine("polyregion = 99 =");
                    sw.WriteLine("vstyle = 4 = 0");
                    // The pixel size written here must match the real image, because calibration
                    // points c2 to c4 below reuse the same numbers.
                    sw.WriteLine("map_w = 4 = {0}", this.ImageWidth);
                    sw.WriteLine("map_h = 4 = {0}", this.ImageHeight);
                    sw.WriteLine("proj_mode = 10 = proj");
                    // Declares a Mercator projection with true scale at the equator on the WGS 84
                    // datum, given with its ellipsoid's semi-major axis and inverse flattening.
                    // This matches the tile coordinates supplied by TopTile and BottomTile.
                    sw.WriteLine("projparams = 10 = proj=merc       lat_ts=0");
                    sw.WriteLine("deltax = 6 = 0");
                    sw.WriteLine("deltay = 6 = 0");
                    sw.WriteLine("utm_zone = 2 = 0");
                    sw.WriteLine("utm_letter = 10 =");
                    sw.WriteLine("res1 = 10 =");
                    sw.WriteLine("res2 = 10 =");
                    sw.WriteLine("res3 = 10 =");
                    sw.WriteLine("grid1 = 10 =");
                    sw.WriteLine("grid2 = 10 =");
                    sw.WriteLine("datum1 = 10 = WGS 84# 6378137# 298.257223563# 0# 0# 0#");
                    sw.WriteLine("datum2 = 10 =");
                    sw.WriteLine("settings_distance = 2 = 0");
                    sw.WriteLine("settings_unit = 2 = 0");
                    sw.WriteLine("lastwlat = 7 = {0}", TopTile.TopLat.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("lastwlon = 7 = {0}", BottomTile.LeftLong.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("layer = 10 =");
                    // Slots c1 to c4 hold the image's pixel corners: c1 (0,0) is top-left, c2
                    // (width,0) is top-right, c3 (0,height) is bottom-left and c4 (width,height)
                    // is bottom-right. Slots c5 to c16 are filled with zeros.
                    sw.WriteLine("c1_x = 7 = 0");
                    sw.WriteLine("c1_y = 7 = 0");
                    sw.WriteLine("c2_x = 7 = {0}", this.ImageWidth);
                    sw.WriteLine("c2_y = 7 = 0");
                    sw.WriteLine("c3_x = 7 = 0");
                    sw.WriteLine("c3_y = 7 = {0}", this.ImageHeight);
                    sw.WriteLine("c4_x = 7 = {0}", this.ImageWidth);
                    sw.WriteLine("c4_y = 7 = {0}", this.ImageHeight);
                    sw.WriteLine("c5_x = 7 = 0");
                    sw.WriteLine("c5_y = 7 = 0");
                    sw.WriteLine("c6_x = 7 = 0");
                    sw.WriteLine("c6_y = 7 = 0");
                    sw.WriteLine("c7_x = 7 = 0");
                    sw.WriteLine("c7_y = 7 = 0");
                    sw.WriteLine("c8_x = 7 = 0");
                    sw.WriteLine("c8_y = 7 = 0");
                    sw.WriteLine("c9_x = 7 = 0");
                    sw.WriteLine("c9_y = 7 = 0");
                    sw.WriteLine("c10_x = 7 = 0");
                    sw.WriteLine("c10_y = 7 = 0");
                    sw.WriteLine("c11_x = 7 = 0");
                    sw.WriteLine("c11_y = 7 = 0");
                    sw.WriteLine("c12_x = 7 = 0");
                    sw.WriteLine("c12_y = 7 = 0");
                    sw.WriteLine("c13_x = 7 = 0");
                    sw.WriteLine("c13_y = 7 = 0");
                    sw.WriteLine("c14_x = 7 = 0");
                    sw.WriteLine("c14_y = 7 = 0");
                    sw.WriteLine("c15_x = 7 = 0");
                    sw.WriteLine("c15_y = 7 = 0");
                    sw.WriteLine("c16_x = 7 = 0");
                    sw.WriteLine("c16_y = 7 = 0");
                    // Each geographic corner lines up with the pixel corner of the same number: c1
                    // is north-west, c2 is north-east, c3 is south-west and c4 is south-east.
                    // Slots c5 to c9 are written as zeros.
                    sw.WriteLine("c1_lat = 7 = {0}", TopTile.TopLat.ToString(CultureInfo.InvariantCulture)); 
                    sw.WriteLine("c1_lon = 7 = {0}", TopTile.LeftLong.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("c2_lat = 7 = {0}", TopTile.TopLat.ToString(CultureInfo.InvariantCulture)); 
                    sw.WriteLine("c2_lon = 7 = {0}", BottomTile.RightLong.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("c3_lat = 7 = {0}", BottomTile.BottomLat.ToString(CultureInfo.InvariantCulture)); 
                    sw.WriteLine("c3_lon = 7 = {0}", TopTile.LeftLong.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("c4_lat = 7 = {0}", BottomTile.BottomLat.ToString(CultureInfo.InvariantCulture)); 
                    sw.WriteLine("c4_lon = 7 = {0}", BottomTile.RightLong.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("c5_lat = 7 = 0");
                    sw.WriteLine("c5_lon = 7 = 0");
                    sw.WriteLine("c6_lat = 7 = 0");
                    sw.WriteLine("c6_lon = 7 = 0");
                    sw.WriteLine("c7_lat = 7 = 0");
                    sw.WriteLine("c7_lon = 7 = 0");
                    sw.WriteLine("c8_lat = 7 = 0");
                    sw.WriteLine("c8_lon = 7 = 0");
                    sw.WriteLine("c9_lat = 7 = 0");
                    sw.WriteLine("c9_lon = 7 = 0");
                }
            }
            finally
            {
            }
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Maps a tile zoom level to a scale denominator. Each step down in zoom roughly doubles
        /// the value: zoom 17 gives 3200, zoom 16 gives 6400, zoom 14 gives 25000 and zoom 1 gives
        /// 200000000. Zoom 15 and zoom 5 use the rounded values 12500 and 12500000 instead of an
        /// exact doubling.
        /// </summary>
        public static uint GetScale(uint parZoom)
        {
            switch (parZoom)
            {
                case 17:
                    return 3200;
                case 16:
                    return 6400;
                case 15:
                    return 12500;
                case 14:
                    return 25000;
                case 13:
                    return 50000;
                case 12:
                    return 100000;
                case 11:
                    return 200000;
                case 10:
                    return 400000;
                case 9:
                    return 800000;
                case 8:
                    return 1600000;
                case 7:
                    return 3200000;
                case 6:
                    return 6400000;
                case 5:
                    return 12500000;
                case 4:
                    return 25000000;
                case 3:
                    return 50000000;
                case 2:
                    return 100000000;
                case 1:
                    return 200000000;
                // Zoom 0 and any zoom above 17 fall through to 0.
                default:
                    return 0;
            }
        }
        #endregion

    }
}
