namespace GenericSetup.DOM
{
    /// <summary>A handler's answer to the page: whether the action succeeded and the view state to show.</summary>
    public class EventResult
    {
        public bool Succeed { get; set; }

        public IViewState ViewState { get; set; }
    }
}
