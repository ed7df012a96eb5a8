namespace GenericSetup.DOM
{
    /// <summary>The state of a page's controls, as a handler reads it from the page's JSON.</summary>
    public interface IViewState
    {
    }
}
