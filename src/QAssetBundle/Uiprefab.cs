/*
 * String constants naming the uiprefab asset bundle and its login panel asset.
 */
namespace QAssetBundle
{
    public class Uiprefab
    {
        public const string BundleName = "uiprefab";
        public const string UILOGINPANEL = "uiloginpanel";
    }
}
