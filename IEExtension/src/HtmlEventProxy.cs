/*
 * Wraps a .NET callback as a COM dispatch object that an mshtml element accepts in attachEvent.
 * Create casts the element, builds the proxy and attaches it under the given event name. When the
 * event fires, the element calls the proxy's default dispatch member; that call arrives in
 * IReflect.InvokeMember and goes to the stored delegate with the proxy as sender. The other
 * IReflect queries are answered from the proxy's own Type. Detach, or Dispose which calls it,
 * removes the attachment once and clears the element reference.
 */
using System;
using System.Globalization;
using System.Reflection;
using mshtml;

namespace IEExtension
{
    /// <summary>
    /// IReflect is implemented explicitly, so the dispatch behaviour below sits apart from the
    /// public Detach, Dispose and HTMLElement.
    /// </summary>
    public class HtmlEventProxy : IDisposable, IReflect
    {
        /// <summary>
        /// Member names are spelled as mshtml event names, so ToString() on a member gives a string
        /// for Create, e.g. onclick gives "onclick".
        /// </summary>
        public enum HtmlEventsEnum
        { 
          onabort,
          onactivate,
          onafterprint,
          onafterupdate,
          onbeforeactivate,
          onbeforecopy,
          onbeforecut,
          onbeforedeactivate,
          onbeforeeditfocus,
          onbeforepaste,
          onbeforeprint,
          onbeforeunload,
          onbeforeupdate,
          onblur,
          onbounce,
          oncellchange,
          onchange,
          onclick,
          oncontextmenu,
          oncontrolselect,
          oncopy,
          oncut,
          ondataavailable,
          ondatasetchanged,
          ondatasetcomplete,
          ondblclick,
          ondeactivate,
          ondrag,
          ondragend,
          ondragenter,
          ondragleave,
          ondragover,
          ondragstart,
          ondrop,
          onerror,
          onerrorupdate,
          onfilterchange,
          onfinish,
          onfocus,
          onfocusin,
          onfocusout,
          onhelp,
          onkeydown,
          onkeypress,
          onkeyup,
          onlayoutcomplete,
          onload,
          onlosecapture,
          onmousedown,
          onmouseenter,
          onmouseleave,
          onmousemove,
          onmouseout,
          onmouseover,
          onmouseup,
          onmousewheel,
          onmove,
          onmoveend,
          onmovestart,
          onpaste,
          onpropertychange,
          onreadystatechange,
          onreset,
          onresize,
          onresizeend,
          onresizestart,
          onrowenter,
          onrowexit,
          onrowsdelete,
          onrowsinserted,
          onscroll,
          onselect,
          onselectionchange,
          onselectstart,
          onstart,
          onstop,
          onsubmit,
          onunload,
        }

        /// <summary>
        /// Callback signature; sender is the proxy itself, and evtObj can be null when the call
        /// carries no usable event object.
        /// </summary>
        public delegate void HtmlEventHandler(object sender, IHTMLEventObj2 evtObj);
        private HtmlEventHandler eventHandler;
        private Object sender;
        /// <summary>
        /// Holds typeof(HtmlEventProxy); every IReflect lookup except InvokeMember is delegated to
        /// it.
        /// </summary>
        private IReflect typeIReflectImplementation;
        /// <summary>
        /// Non-null only while attached; Detach sets it to null, which makes later Detach calls do
        /// nothing.
        /// </summary>
        private IHTMLElement2 htmlElement;
        private string eventName;

        private HtmlEventProxy(string eventName, IHTMLElement2 htmlElement, HtmlEventHandler eventHandler)
        {
            this.eventName = eventName;
            this.htmlElement = htmlElement;
            this.sender = this;
            this.eventHandler = eventHandler;
            Type selfType = typeof(HtmlEventProxy);
            typeIReflectImplementation = selfType;
        }

        public static HtmlEventProxy Create(string eventName, object htmlElement, HtmlEventHandler eventHandler)
        {
            // Throws InvalidCastException when htmlElement does not expose IHTMLElement2.
            IHTMLElement2 htmlElement2 = (IHTMLElement2)htmlElement;
            HtmlEventProxy htmlEventProxy = new HtmlEventProxy(eventName, htmlElement2, eventHandler);
            // register the HtmlEventHandler instance to recieve events from the html element
            htmlElement2.attachEvent(eventName, htmlEventProxy);
            // The proxy comes back already attached; the caller keeps it and calls Detach or
            // Dispose to stop the events.
            return htmlEventProxy;
        }
        // detach our event handler from the element so that
        // its safe to unload our appdomain

        public void Detach()
        {
            // The lock makes the null check and the clear one step, so two threads calling Detach
            // cannot both reach detachEvent.
            lock (this)
            {
                if (htmlElement != null)
                {
                    // detachEvent is given the same name and proxy instance that attachEvent
                    // received.
                    this.htmlElement.detachEvent(this.eventName, this);
                    htmlElement = null;
                }
            }
        }

        public  IHTMLElement2 HTMLElement
        {
          get { return htmlElement; }
        }

        #region IReflect Members

        FieldInfo IReflect.GetField(string name, BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetField(name, bindingAttr);
        }

        FieldInfo[] IReflect.GetFields(BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetFields(bindingAttr);
        }

        MemberInfo[] IReflect.GetMember(string name, BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetMember(name, bindingAttr);
        }

        MemberInfo[] IReflect.GetMembers(BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetMembers(bindingAttr);
        }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetMethod(name, bindingAttr);
        }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
        {
            return typeIReflectImplementation.GetMethod(name, bindingAttr, binder, types, modifiers);
        }

        MethodInfo[] IReflect.GetMethods(BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetMethods(bindingAttr);
        }

        PropertyInfo[] IReflect.GetProperties(BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetProperties(bindingAttr);
        }

        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
        {
            return typeIReflectImplementation.GetProperty(name, bindingAttr);
        }

        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            return typeIReflectImplementation.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
        }

        object IReflect.InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            // The element's event call reaches here under the name "[DISPID=0]"; other names, or a
            // null eventHandler, are ignored, and null is returned in every case.
            if (name == "[DISPID=0]" && eventHandler != null)
            {
                IHTMLEventObj2 evt;
                // If args is empty or args[0] is not an IHTMLEventObj2, the handler receives null.
                if (args.Length > 0)
                    evt = args[0] as IHTMLEventObj2;
                else
                    evt = null;

                this.eventHandler(sender, evt);
            }
            return null;
        }

        Type IReflect.UnderlyingSystemType
        {
            get { return typeIReflectImplementation.UnderlyingSystemType; }
        }

        #endregion

        /// <summary>
        /// Dispose only detaches, so calling it more than once does nothing further.
        /// </summary>
        public void Dispose()
        {
            this.Detach();
        }
    }

    /// <summary>
    /// Static holder for two interface identifiers; abstract with a protected constructor, so it is
    /// never created directly.
    /// </summary>
    abstract class ExplorerGUIDs
    {
        protected ExplorerGUIDs() { }
        public static readonly Guid IID_IWebBrowserApp = new Guid("{0002DF05-0000-0000-C000-000000000046}");
        public static readonly Guid IID_IUnknown = new Guid("{00000000-0000-0000-C000-000000000046}");
    }  
}
