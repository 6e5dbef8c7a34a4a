namespace Core.Tools
{
    /// <summary>
    /// The outcome of a native search, as the simple_regex library returns it.
    /// </summary>
    public enum SimpleRegExSearchResult
    {
        NotFound = 0,
        Found = 1
    }
}
