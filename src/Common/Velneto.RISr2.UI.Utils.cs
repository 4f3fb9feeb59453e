using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.r2Common.ControlIntercept;

namespace Velneto.RISr2.UI.Utils
{
    public static class UtilsLib
    {
        /// <summary>
        /// Gives each column of band 0 a readable, translated header: its field name with spaces for
        /// underscores.
        /// </summary>
        public static void ModifyGridHeaders(ref UltraGrid grid)
        {
            foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
                column.Header.Caption = GUIIntercept.ApplyTranslation(column.Key.Replace('_', ' '));
        }
    }
}
