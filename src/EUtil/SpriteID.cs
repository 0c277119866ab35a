namespace EUtil
{
    /// <summary>
    /// Sprite identifiers. Only named by an alias in Managers.cs; no value is used.
    /// </summary>
    public enum SpriteID
    {
    }
}
