namespace GenericSetup.DOM
{
    /// <summary>A control of the page in the view state (its JSON names the class in "$type").</summary>
    public interface IDOMBase
    {
    }
}
