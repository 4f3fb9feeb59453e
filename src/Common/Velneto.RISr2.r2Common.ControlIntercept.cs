namespace Velneto.RISr2.r2Common.ControlIntercept
{
    public static class GUIIntercept
    {
        /// <summary>
        /// The UI texts are written in the base language and no translation table ships, so the text
        /// comes back as given.
        /// </summary>
        public static string ApplyTranslation(string text)
        {
            return text;
        }
    }
}
