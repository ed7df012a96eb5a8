using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using VD.Core;
using VD.Core.Feeds;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace TelmeLin.UI
{
    /// <summary>
    /// The settings window: one tab per settings group ("tabGeneral", "tabDownload",
    /// "tabConnection", "tabIntegration", "tabOutputFormats", "tabRss", "tabScheduler"), each
    /// with an editor for every setting of ApplicationSettings in that group. OK stores them.
    /// The feeds tab also lists the feeds and adds or removes one.
    /// </summary>
    public partial class WindowSettings : Window
    {
        private static readonly Logger logger = Logger.Instance;
        private readonly Dictionary<PropertyInfo, Control> editors = new Dictionary<PropertyInfo, Control>();
        private TextBox txtFeedName;
        private TextBox txtFeedUrl;
        private ListBox lstFeeds;

        public event EventHandler HistoryCatcherSettingsChanged;
        public event EventHandler FeedsChanged;
        public event EventHandler YoutubeTokenReceived;
        public event EventHandler YoutubeTokenRevoked;

        /// <param name="tabName">The tab shown first, e.g. "tabConnection"; null for the first.</param>
        public WindowSettings(string tabName)
        {
            InitializeComponent();
            var settings = ApplicationSettings.Instance;
            foreach (ApplicationSettingsGroup group in Enum.GetValues(typeof(ApplicationSettingsGroup)))
            {
                var panel = new StackPanel { Margin = new Thickness(8) };
                foreach (var property in typeof(ApplicationSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var attribute = (SettingsGroupAttribute)Attribute.GetCustomAttribute(property, typeof(SettingsGroupAttribute));
                    if (attribute != null && attribute.Group == group && property.GetSetMethod() != null)
                        AddEditor(panel, property, property.GetValue(settings, null));
                }
                // The scheduler and (below) the history catcher are Plus functions, as in the main window's Tools menu.
                if (group == ApplicationSettingsGroup.Scheduler)
                    panel.IsEnabled = FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Scheduler, false, null);
                if (group == ApplicationSettingsGroup.RSS)
                    AddFeedsEditor(panel);
                string name = "tab" + (group == ApplicationSettingsGroup.RSS ? "Rss" : group.ToString());
                tabs.Items.Add(new TabItem
                {
                    Name = name,
                    Header = group.ToString(),
                    Content = new ScrollViewer { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto }
                });
            }
            bool history = FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.History, false, null);
            foreach (var editor in editors.Where(e => e.Key.Name == nameof(settings.EnableHistoryCatcher) || e.Key.Name == nameof(settings.DeviceListened)))
                editor.Value.IsEnabled = history;
            SelectTab(tabName);
        }

        /// <summary>
        /// Opens the feeds tab with a new feed's address and title filled in.
        /// </summary>
        public void SetPreData(string url, string title)
        {
            SelectTab("tabRss");
            txtFeedUrl.Text = url;
            txtFeedName.Text = title;
        }

        private void SelectTab(string tabName)
        {
            var tab = tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Name == tabName);
            tabs.SelectedItem = tab ?? tabs.Items[0];
        }

        private void AddEditor(Panel panel, PropertyInfo property, object value)
        {
            Type type = property.PropertyType;
            Control editor;
            if (type == typeof(bool))
            {
                editor = new CheckBox { Content = property.Name, IsChecked = (bool)value };
            }
            else
            {
                panel.Children.Add(new Label { Content = property.Name, Padding = new Thickness(0, 4, 0, 0) });
                if (type.IsEnum)
                    editor = new ComboBox { ItemsSource = Enum.GetValues(type), SelectedItem = value };
                else
                    editor = new TextBox { Text = TypeDescriptor.GetConverter(type).ConvertToString(null, CultureInfo.InvariantCulture, value) };
            }
            editor.Margin = new Thickness(0, 2, 0, 2);
            panel.Children.Add(editor);
            editors[property] = editor;
        }

        private static object EditorValue(PropertyInfo property, Control editor)
        {
            if (editor is CheckBox)
                return ((CheckBox)editor).IsChecked == true;
            if (editor is ComboBox)
                return ((ComboBox)editor).SelectedItem;
            string text = ((TextBox)editor).Text;
            Type type = property.PropertyType;
            if (text.Length == 0 && type != typeof(string) && (!type.IsValueType || Nullable.GetUnderlyingType(type) != null))
                return null;
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }

        private void AddFeedsEditor(Panel panel)
        {
            lstFeeds = new ListBox { DisplayMemberPath = "Name", Height = 120, Margin = new Thickness(0, 8, 0, 2) };
            lstFeeds.ItemsSource = FeedsManager.Instance.FeedDescriptions.ToList();
            txtFeedName = new TextBox { Margin = new Thickness(0, 2, 0, 2) };
            txtFeedUrl = new TextBox { Margin = new Thickness(0, 2, 0, 2) };
            var btnAdd = new Button { Content = "Add", MinWidth = 80, Margin = new Thickness(0, 2, 8, 2) };
            var btnRemove = new Button { Content = "Remove", MinWidth = 80, Margin = new Thickness(0, 2, 0, 2) };
            btnAdd.Click += btnAddFeed_Click;
            btnRemove.Click += btnRemoveFeed_Click;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(btnAdd);
            buttons.Children.Add(btnRemove);
            panel.Children.Add(new Label { Content = "Feeds", Padding = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(lstFeeds);
            panel.Children.Add(new Label { Content = "FeedName", Padding = new Thickness(0, 4, 0, 0) });
            panel.Children.Add(txtFeedName);
            panel.Children.Add(new Label { Content = "FeedURL", Padding = new Thickness(0, 4, 0, 0) });
            panel.Children.Add(txtFeedUrl);
            panel.Children.Add(buttons);
        }

        private void btnAddFeed_Click(object sender, RoutedEventArgs e)
        {
            string url = txtFeedUrl.Text.Trim();
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                MessageBox.Show(this, WPFLocalization.LocExtension.GetString("InvalidRssURL"), Title);
                return;
            }
            var settings = ApplicationSettings.Instance;
            FeedsManager.Instance.FeedDescriptions.Add(new FeedDescription
            {
                Name = txtFeedName.Text.Trim().Length > 0 ? txtFeedName.Text.Trim() : url,
                Location = new VD.Core.ResourceLocation(url),
                ConversionProfileIdentity = settings.ConversionProfileIdentify,
                DownloadSince = DateTime.Now,
                DefaultLocation = settings.DefaultDirectory
            });
            txtFeedName.Clear();
            txtFeedUrl.Clear();
            OnFeedsChanged();
        }

        private void btnRemoveFeed_Click(object sender, RoutedEventArgs e)
        {
            var feed = lstFeeds.SelectedItem as FeedDescription;
            if (feed != null)
            {
                FeedsManager.Instance.FeedDescriptions.Remove(feed);
                OnFeedsChanged();
            }
        }

        private void OnFeedsChanged()
        {
            lstFeeds.ItemsSource = FeedsManager.Instance.FeedDescriptions.ToList();
            if (FeedsChanged != null)
                FeedsChanged(this, EventArgs.Empty);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var settings = ApplicationSettings.Instance;
            bool historyCatcher = settings.EnableHistoryCatcher;
            string device = settings.DeviceListened;
            bool youtube = !string.IsNullOrEmpty(settings.YoutubeAccessToken);

            var values = new Dictionary<PropertyInfo, object>();
            foreach (var pair in editors)
            {
                try
                {
                    values[pair.Key] = EditorValue(pair.Key, pair.Value);
                }
                catch (Exception ex)
                {
                    logger.DebugException("Invalid setting " + pair.Key.Name, ex);
                    MessageBox.Show(this, string.Format("{0}: {1}", WPFLocalization.LocExtension.GetString("InvalidSettingsValue"), pair.Key.Name), Title);
                    pair.Value.Focus();
                    return;
                }
            }
            foreach (var pair in values)
                pair.Key.SetValue(settings, pair.Value, null);
            try
            {
                settings.Save();
            }
            catch (Exception ex)
            {
                logger.DebugException("Unable to save settings", ex);
                MessageBox.Show(this, WPFLocalization.LocExtension.GetString("UnableToSaveSettings"), Title);
            }

            if ((settings.EnableHistoryCatcher != historyCatcher || settings.DeviceListened != device) && HistoryCatcherSettingsChanged != null)
                HistoryCatcherSettingsChanged(this, EventArgs.Empty);
            bool youtubeNow = !string.IsNullOrEmpty(settings.YoutubeAccessToken);
            if (youtubeNow && !youtube && YoutubeTokenReceived != null)
                YoutubeTokenReceived(this, EventArgs.Empty);
            if (!youtubeNow && youtube && YoutubeTokenRevoked != null)
                YoutubeTokenRevoked(this, EventArgs.Empty);
            DialogResult = true;
        }
    }
}
