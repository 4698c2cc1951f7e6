/// <summary>
/// Delegate type that is called with a single file path string.
/// </summary>
public delegate void FileExecuteHandle(string filePath);
