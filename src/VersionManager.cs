/// <summary>
/// Which version this build is. This is the free one: the full version is another store entry
/// (MainUI.GoBuy), so nothing here turns it on.
/// </summary>
public static class VersionManager
{
    public const bool FULL_VERSION = false;

    /// <summary>
    /// Pages of nine levels the free version offers
    /// </summary>
    public const int FREE_PAGES_COUNT = 2;
}
