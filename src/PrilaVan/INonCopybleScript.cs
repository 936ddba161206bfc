namespace PrilaVan
{
    /// <summary>
    /// Marks a component that CopyScriptsToPrefab leaves where it is.
    /// </summary>
    public interface INonCopybleScript
    {
    }
}
