// Plays Internet Explorer's part for the helper object: creates it, hands it a stand-in browser as
// its site and loads a page holding a video element, then prints how many download buttons the
// page got. Usage: IEExtensionExample [url [width height]]; by default a YouTube watch page with a
// 640x360 video.
using System;
using System.Linq;
using IEExtension;
using mshtml;
using SHDocVw;

static class Program
{
    static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : "http://www.youtube.com/watch?v=abcdefghijk";

        // What regasm runs when 002 installs the helper; without its key the helper asks for TelmeLin.exe.
        TelmeLinBHO.RegisterBHO(typeof(TelmeLinBHO));

        var page = new HTMLDocument(url);
        IHTMLElement video = page.createElement("video");
        video.setAttribute("src", "movie.mp4");
        video.setAttribute("width", args.Length > 2 ? args[1] : "640");
        video.setAttribute("height", args.Length > 2 ? args[2] : "360");
        ((IHTMLDOMNode)page.body).appendChild((IHTMLDOMNode)video);

        var browser = new WebBrowser();
        IObjectWithSite helper = new TelmeLinBHO();
        helper.SetSite(browser);
        browser.Navigate(url, page);

        int buttons = page.getElementsByTagName("img").Cast<IHTMLElement>().Count(e => e.id == "vdBtn");
        Console.WriteLine("buttons: " + buttons);
        helper.SetSite(null);
    }
}
