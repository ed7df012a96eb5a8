namespace GenericSetup.DOM
{
    public class DOMCheckBox : IDOMBase
    {
        public bool Checked { get; set; }

        public bool Visible { get; set; }
    }
}
