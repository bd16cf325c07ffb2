namespace AdminLib.RalsaTia.Controls
{
    /// <summary>Which of the desktop's lists RetrieveDataSource reloads.</summary>
    public enum RetrieveType
    {
        Both,
        State,
        LOB
    }
}
