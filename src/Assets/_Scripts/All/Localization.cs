/*
 * Russian devices get RUS, and every other language, Arabic included, gets ENG.
 */
namespace Assets._Scripts.All
{
    public static class Localization
    {
        public static Local Local
        {
            get { return Languages.GetLanguage() == Languages.Language.Russian ? Local.RUS : Local.ENG; }
        }
    }
}
