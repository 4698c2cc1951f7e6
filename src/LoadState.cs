/*
 * The state passed to the LoadCallBack and AssetBundleLoadCallBack delegates.
 */
public enum LoadState
{
}
