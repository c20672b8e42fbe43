/*
 * Empty settings class, holding no data or behavior.
 */
namespace OBTAVEL.Linker
{
  public class AssetBundlesSettingsData
  {
  }
}
