using System;

/// <summary>
/// Clears its contents, or writes an object into a ref argument and returns a Type.
/// </summary>
public interface IDeferredReleaseObjects {
    void Clear();
    Type GetObject(ref object obj);
}
