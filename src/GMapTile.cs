using System;

namespace gMapMaker.Utils
{
    /// <summary>
    /// Eine Kachel des Web-Karten-Kachelrasters (sphärische Mercator-Projektion)
    /// mit ihren geographischen Grenzen in Grad
    /// </summary>
    class GMapTile
    {

        #region Public Fields
        public double TopLat;
        public double BottomLat;
        public double LeftLong;
        public double RightLong;
        public uint Zoom;
        #endregion

        #region Constructor

        /// <summary>
        /// Erzeugt die Kachel aus Spalte, Zeile (0 oben, nach Süden wachsend) und Zoomstufe
        /// </summary>
        public GMapTile(uint parX, uint parY, uint parZoom)
        {
            double n = Math.Pow(2, parZoom);
            this.Zoom = parZoom;
            this.LeftLong = parX / n * 360 - 180;
            this.RightLong = (parX + 1) / n * 360 - 180;
            this.TopLat = GMapTile.GetLat(parY, n);
            this.BottomLat = GMapTile.GetLat(parY + 1, n);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Breitengrad in Grad der oberen Kante der Kachelzeile parY bei parN Kacheln je Achse
        /// </summary>
        private static double GetLat(uint parY, double parN)
        {
            return Math.Atan(Math.Sinh(Math.PI * (1 - 2 * parY / parN))) * 180 / Math.PI;
        }
        #endregion

    }
}
