// Stand-in for the Sciter HTML window (the renderer is not rebuilt): a plain WinForms window showing the
// page's headings, paragraphs, check boxes and buttons. It also plays the page's script: when shown it
// raises LOAD with the page's view state and applies the view state that the answer brings back; a button
// raises the action named in its "action" attribute; the close box raises CLOSE_REQUEST, asks, and then
// raises CLOSE or CLOSE_CANCELED. Each action goes to the host as RaiseEvent(handler, action, view state
// JSON, callback), the handler being the one the page's body names.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace H2OSciter
{
    public class SciterWindow : Form
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(20)
        };
        private readonly List<PageCheckBox> _checkBoxes = new List<PageCheckBox>();
        private string _handler;
        private bool _closing;

        public SciterWindow()
        {
            Width = 600;
            Height = 360;
            Controls.Add(_panel);
        }

        public SciterHost Host { get; internal set; }

        public void LoadFile(string path)
        {
            var html = File.ReadAllText(path);
            Text = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value.Trim();
            _handler = Regex.Match(html, "<body[^>]*\\bhandler=\"([^\"]*)\"").Groups[1].Value;
            var elements = new Regex("<(h1|p)>(.*?)</\\1>|<label>\\s*<input([^>]*)>(.*?)</label>|<button([^>]*)>(.*?)</button>",
                RegexOptions.Singleline);
            foreach (Match m in elements.Matches(html))
            {
                if (m.Groups[1].Success)
                {
                    _panel.Controls.Add(new Label { Text = m.Groups[2].Value.Trim(), AutoSize = true });
                }
                else if (m.Groups[3].Success)
                {
                    var box = new PageCheckBox(m.Groups[3].Value, m.Groups[4].Value.Trim());
                    _checkBoxes.Add(box);
                    _panel.Controls.Add(box.Box);
                }
                else
                {
                    var action = Attribute(m.Groups[5].Value, "action");
                    var button = new Button { Text = m.Groups[6].Value.Trim(), AutoSize = true };
                    button.Click += (sender, e) => Raise(action);
                    _panel.Controls.Add(button);
                }
            }
        }

        /// <summary>Closes the window for the host (the close box only asks the page).</summary>
        public void CloseWindow()
        {
            _closing = true;
            Close();
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            Raise("LOAD");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_closing && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                if (Host.CloseButtonEnabled)
                {
                    Raise("CLOSE_REQUEST");
                    var quit = MessageBox.Show(this, "Quit the setup?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
                    Raise(quit ? "CLOSE" : "CLOSE_CANCELED");
                }
            }

            base.OnFormClosing(e);
        }

        private void Raise(string action)
        {
            var controls = new JObject();
            foreach (var box in _checkBoxes)
            {
                controls[box.Box.Name] = new JObject
                {
                    ["$type"] = box.DomType, ["Checked"] = box.Box.Checked, ["Visible"] = box.Visible
                };
            }

            var viewState = new JObject { ["Controls"] = controls }.ToString();
            Host.OnScriptCall("RaiseEvent", new[]
            {
                new SciterValue(_handler), new SciterValue(action), new SciterValue(viewState),
                new SciterValue(args => Apply(args[0].ToString()))
            });
        }

        /// <summary>Shows the view state of a successful answer in the page's controls.</summary>
        private void Apply(string eventResult)
        {
            var result = JObject.Parse(eventResult);
            if (!(bool)result["Succeed"] || !(result["ViewState"]?["Controls"] is JObject controls))
            {
                return;
            }

            foreach (var box in _checkBoxes.Where(b => controls[b.Box.Name] != null))
            {
                box.Box.Checked = (bool)controls[box.Box.Name]["Checked"];
                box.Visible = box.Box.Visible = (bool)controls[box.Box.Name]["Visible"];
            }
        }

        private static string Attribute(string attributes, string name)
        {
            return Regex.Match(attributes, "\\b" + name + "=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>An &lt;input type="checkbox"&gt; of the page; "dom" names its class in the view state.</summary>
        private class PageCheckBox
        {
            public PageCheckBox(string attributes, string text)
            {
                Box = new CheckBox
                {
                    Name = Attribute(attributes, "id"), Text = text, AutoSize = true,
                    Checked = Regex.IsMatch(attributes, "\\bchecked\\b")
                };
                DomType = Attribute(attributes, "dom");
                Visible = Box.Visible = !Regex.IsMatch(attributes, "\\bhidden\\b");
            }

            public CheckBox Box { get; }
            public string DomType { get; }
            public bool Visible { get; set; }
        }
    }
}
