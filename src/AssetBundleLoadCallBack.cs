/*
 * Delegate signature receiving a LoadState together with a Unity AssetBundle.
 */
using UnityEngine;

public delegate void AssetBundleLoadCallBack(LoadState state, AssetBundle bundlle);
