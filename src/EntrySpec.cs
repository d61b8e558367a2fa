/// <summary>
/// Holds a class name and title plus requirement and option lists, which chained calls fill, each
/// call returning the same instance.
/// </summary>
public class EntrySpec
{
    public string ClassName;
    public string Title;
    public string[] Requirements;
    public string[] Options;

    public EntrySpec(string className, string title)
    {
        ClassName = className;
        Title = title;
    }

    /// <summary>
    /// Replaces any earlier list rather than appending to it.
    /// </summary>
    public EntrySpec WithRequirements(params string[] prms)
    {
        Requirements = prms;
        return this;
    }

    public EntrySpec WithOptions(params string[] prms)
    {
        Options = prms;
        return this;
    }
}
