/*
 * Command-line entry point that turns eight arguments into a Touratech QV calibration. It parses
 * the image size, the zoom and two tile corners, builds the top-left and bottom-right GMapTile at
 * that shared zoom, and saves the .cal file next to the image.
 */
using System;
using System.IO;
using gMapMaker.Utils;

namespace gMapMaker
{
    /// <summary>
    /// Startet das Programm: schreibt zu einem Kartenbild die Kalibrationsdatei (.cal)
    /// für Touratech QV neben das Bild
    /// </summary>
    class Program
    {

        #region Public Methods

        internal static int Main(string[] parArgs)
        {
            // Any argument count other than eight prints the usage line and returns 1 before any
            // file is written.
            if (parArgs.Length != 8)
            {
                Console.Error.WriteLine("usage: gMapMaker <image file> <width> <height> <zoom> <left tile x> <top tile y> <right tile x> <bottom tile y>");
                return 1;
            }
            uint zoom = uint.Parse(parArgs[3]);
            TTQVCalibration calibration = new TTQVCalibration();
            calibration.ImageFileFullPath = Path.GetFullPath(parArgs[0]);
            calibration.MapName = Path.GetFileName(parArgs[0]);
            calibration.ImageWidth = int.Parse(parArgs[1]);
            calibration.ImageHeight = int.Parse(parArgs[2]);
            calibration.TopTile = new GMapTile(uint.Parse(parArgs[4]), uint.Parse(parArgs[5]), zoom);
            calibration.BottomTile = new GMapTile(uint.Parse(parArgs[6]), uint.Parse(parArgs[7]), zoom);
            // ChangeExtension replaces only the last extension, so area.v2.png becomes
            // area.v2.cal.
            calibration.SaveToCalibrationFile(Path.ChangeExtension(calibration.ImageFileFullPath, ".cal"));
            return 0;
        }
        #endregion

    }
}
