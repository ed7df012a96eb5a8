// Stand-in for Internet Explorer's object model (mshtml, the HTML document of a page). IE itself is
// not rebuilt: a page is a plain in-memory element tree with no layout engine, where an element's
// offset size is its width/height attributes and its offset position its style left/top, relative
// to its parent. Only the members that IEExtension and LorleVia use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace mshtml
{
    public interface IHTMLElement
    {
        string id { get; set; }
        string tagName { get; }
        object getAttribute(string strAttributeName, int lFlags = 0);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
        int offsetLeft { get; }
        int offsetTop { get; }
        int offsetWidth { get; }
        int offsetHeight { get; }
        IHTMLElement offsetParent { get; }
        IHTMLStyle style { get; }
    }

    public interface IHTMLElement2
    {
        bool attachEvent(string @event, object pdisp);
        void detachEvent(string @event, object pdisp);
    }

    public interface IHTMLDOMNode
    {
        IHTMLDOMNode appendChild(IHTMLDOMNode newChild);
    }

    public interface IHTMLStyle
    {
        string position { get; set; }
        object left { get; set; }
        object top { get; set; }
    }

    public interface IHTMLElementCollection : IEnumerable
    {
    }

    public interface IHTMLAttributeCollection : IEnumerable
    {
    }

    public interface IHTMLDOMAttribute2
    {
        string name { get; }
        string value { get; }
    }

    public interface IHTMLLocation
    {
        string href { get; set; }
        string toString();
    }

    public interface IHTMLEventObj
    {
    }

    public delegate bool HTMLButtonElementEvents2_onclickEventHandler(IHTMLEventObj pEvtObj);

    /// <summary>The click event of a button element (001's browser panel hooks one).</summary>
    public interface HTMLButtonElementEvents2_Event
    {
        event HTMLButtonElementEvents2_onclickEventHandler onclick;
    }

    public interface IHTMLEventObj2
    {
        IHTMLElement srcElement { get; }
        IHTMLElement fromElement { get; }
        IHTMLElement toElement { get; }
        string propertyName { get; }
    }

    /// <summary>A page at an address; its elements hang under body.</summary>
    public class HTMLDocument
    {
        public HTMLDocument(string url)
        {
            location = new HTMLLocation { href = url };
            body = new HTMLGenericElementClass("body");
        }

        public IHTMLLocation location { get; }

        public IHTMLElement body { get; }

        public IHTMLElement createElement(string eTag)
        {
            switch (eTag.ToLowerInvariant())
            {
                case "embed": return new HTMLEmbedClass();
                case "object": return new HTMLObjectElementClass();
                default: return new HTMLGenericElementClass(eTag);
            }
        }

        /// <summary>The first element under body with that id, or null.</summary>
        public IHTMLElement getElementById(string v)
        {
            return ((HTMLGenericElementClass)body).Descendants().FirstOrDefault(e => e.id == v);
        }

        /// <summary>The elements of that tag under body, in document order.</summary>
        public IHTMLElementCollection getElementsByTagName(string v)
        {
            return new ElementCollection(((HTMLGenericElementClass)body).Descendants()
                .Where(e => string.Equals(e.tagName, v, StringComparison.OrdinalIgnoreCase)));
        }

        class HTMLLocation : IHTMLLocation
        {
            public string href { get; set; }
            public string toString() => href;
        }

        class ElementCollection : List<IHTMLElement>, IHTMLElementCollection
        {
            public ElementCollection(IEnumerable<IHTMLElement> elements) : base(elements) { }
        }
    }

    public class HTMLGenericElementClass : IHTMLElement, IHTMLElement2, IHTMLDOMNode, HTMLButtonElementEvents2_Event
    {
        public event HTMLButtonElementEvents2_onclickEventHandler onclick;

        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly List<HTMLGenericElementClass> children = new List<HTMLGenericElementClass>();
        readonly List<KeyValuePair<string, object>> handlers = new List<KeyValuePair<string, object>>();
        HTMLGenericElementClass parent;

        internal HTMLGenericElementClass(string tag)
        {
            tagName = tag.ToUpperInvariant();
        }

        public string tagName { get; }

        public string id
        {
            get { return getAttribute("id") as string; }
            set { setAttribute("id", value); }
        }

        public object getAttribute(string strAttributeName, int lFlags = 0)
        {
            object value;
            return values.TryGetValue(strAttributeName, out value) ? value : null;
        }

        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1)
        {
            values[strAttributeName] = AttributeValue;
        }

        /// <summary>The attributes as name/value nodes.</summary>
        public object attributes
        {
            get { return new AttributeCollection(values.Select(v => new DOMAttribute { name = v.Key, value = Convert.ToString(v.Value) })); }
        }

        public int offsetLeft => Pixels(style.left);
        public int offsetTop => Pixels(style.top);
        public int offsetWidth => Pixels(getAttribute("width"));
        public int offsetHeight => Pixels(getAttribute("height"));
        public IHTMLElement offsetParent => parent;

        public IHTMLStyle style { get; } = new Style();

        public bool attachEvent(string @event, object pdisp)
        {
            handlers.Add(new KeyValuePair<string, object>(@event, pdisp));
            return true;
        }

        public void detachEvent(string @event, object pdisp)
        {
            handlers.Remove(new KeyValuePair<string, object>(@event, pdisp));
        }

        public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
        {
            var child = (HTMLGenericElementClass)newChild;
            child.parent?.children.Remove(child);
            child.parent = this;
            children.Add(child);
            return child;
        }

        internal IEnumerable<HTMLGenericElementClass> Descendants()
        {
            return children.SelectMany(c => new[] { c }.Concat(c.Descendants()));
        }

        static int Pixels(object value)
        {
            int pixels;
            return int.TryParse(Convert.ToString(value)?.Replace("px", ""), out pixels) ? pixels : 0;
        }

        class AttributeCollection : List<IHTMLDOMAttribute2>, IHTMLAttributeCollection
        {
            public AttributeCollection(IEnumerable<IHTMLDOMAttribute2> attributes) : base(attributes) { }
        }

        class DOMAttribute : IHTMLDOMAttribute2
        {
            public string name { get; set; }
            public string value { get; set; }
        }

        class Style : IHTMLStyle
        {
            public string position { get; set; }
            public object left { get; set; }
            public object top { get; set; }
        }
    }

    public class HTMLEmbedClass : HTMLGenericElementClass
    {
        public HTMLEmbedClass() : base("embed") { }
    }

    public class HTMLObjectElementClass : HTMLGenericElementClass
    {
        public HTMLObjectElementClass() : base("object") { }
    }
}
