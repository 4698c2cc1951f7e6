/// <summary>
/// Delegate type receiving a LoadState and a resource passed as object.
/// </summary>
public delegate void LoadCallBack(LoadState loadState, object resObject);
