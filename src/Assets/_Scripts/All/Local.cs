/*
 * Holds two localisation choices, and Localization.Local picks one of them from the device
 * language.
 */
namespace Assets._Scripts.All
{
    public enum Local { RUS, ENG }
}
