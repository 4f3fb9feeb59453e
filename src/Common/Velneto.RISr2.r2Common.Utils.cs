using System.Drawing;

namespace Velneto.RISr2.r2Common.Utils
{
    /// <summary>
    /// The colours that every screen of the client shares.
    /// </summary>
    public class ColourManager
    {
        private static readonly ColourManager instance = new ColourManager();

        public static ColourManager getInstance()
        {
            return instance;
        }

        public Color BackColour
        {
            get { return SystemColors.Control; }
        }
    }
}
