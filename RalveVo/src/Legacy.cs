namespace RalveVo
{
    /// <summary>
    /// The legal documents a message links to.
    /// </summary>
    public class Legacy
    {
        public class NameLinkPair
        {
            public string Name { get; set; }
            public string Link { get; set; }
        }

        public NameLinkPair Eula { get; set; }
        public NameLinkPair Privacy { get; set; }
    }
}
