namespace EUtil
{
    /// <summary>
    /// Sprite identifiers. Only named by an alias in Managers.cs; no value is used yet.
    /// </summary>
    public enum SpriteID
    {
        None = 0
    }
}
