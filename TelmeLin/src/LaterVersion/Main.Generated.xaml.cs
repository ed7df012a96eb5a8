using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Timers;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Baml2006;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Xml.Schema;
using System.Xml.Serialization;
using VD.Common;
using VD.Core.Collections;
using VD.Core.Controls;
using VD.Core.Feeds;
using VD.Core.HLSDownloader;
using VD.Core.Instrumentation;
using VD.Core.Integration;
using VD.Core.IO;
using VD.Core.Localization;
using VD.Core.Network;
using VD.Core.Network.Metadata;
using VD.Core.Network.Monitor;
using VD.Core.Network.Updates;
using VD.Core.Plugins;
using VD.Core.Properties;
using VD.Core.Scheduling;
using VD.Core.Security;
using VD.Core.Tasks;
using VD.Core.Tests;
using VD.Core.Utility;
using VD.Core.Utility.Json;
using VD.Core.Utility.Xml;
using VD.Core.Visuals;
using TelmeLin.Plusinfo;
using LorleVia;
using WPFMessageBox;

namespace TelmeLin
{
    public partial class Main : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        internal System.Windows.Controls.MenuItem MenuContextItemCopy;
        internal System.Windows.Controls.Grid grdMain;
        internal System.Windows.Controls.MenuItem MinimizeMenuItem;
        internal System.Windows.Controls.MenuItem MinimizeTrayMenuItem;
        internal System.Windows.Controls.MenuItem mnuDetailsView;
        internal System.Windows.Controls.MenuItem mnuTilesView;
        internal System.Windows.Controls.MenuItem DisplayEventsListMenuItem;
        internal System.Windows.Controls.MenuItem DisplaySidebarListMenuItem;
        internal System.Windows.Controls.MenuItem EnableHistoryMenuItem;
        internal System.Windows.Controls.MenuItem EnableProxyMenuItem;
        internal System.Windows.Controls.MenuItem EnableSchedulerMenuItem;
        internal System.Windows.Controls.MenuItem RegisterMenuItem;
        internal System.Windows.Controls.MenuItem PlusSupport;
        internal System.Windows.Controls.MenuItem mnuDev;
        internal System.Windows.Controls.MenuItem mnuDevIP;
        internal System.Windows.Controls.MenuItem mnuAutoDetectLocation;
        internal System.Windows.Controls.MenuItem mnuSystemLanguage;
        internal System.Windows.Controls.MenuItem mnuDevOpenBroadcastsURL;
        internal System.Windows.Controls.MenuItem mnuDevForceBroadcastsCheck;
        internal System.Windows.Controls.MenuItem mnuDevClearFilesAndCheck;
        internal System.Windows.Controls.MenuItem mnuDevMassPingTest;
        internal System.Windows.Controls.TextBlock lblAppVersion;
        internal LorleVia.GifImage animActivity;
        internal LorleVia.MessagePanel backMessagePanel;
        internal System.Windows.Controls.ScrollViewer svSideScroll;
        internal System.Windows.Controls.RadioButton tabPlay;
        internal System.Windows.Shapes.Path path3424;
        internal System.Windows.Controls.RadioButton tabDownload;
        internal System.Windows.Controls.Canvas Layer_1;
        internal System.Windows.Controls.Canvas g3337;
        internal System.Windows.Shapes.Ellipse circle3339;
        internal System.Windows.Controls.Canvas g3341;
        internal System.Windows.Shapes.Path path3343;
        internal System.Windows.Controls.Grid grdActiveTasks;
        internal System.Windows.Controls.TextBlock txtActiveTasks;
        internal System.Windows.Controls.RadioButton tabSearch;
        internal System.Windows.Controls.Canvas Layer_2;
        internal System.Windows.Controls.Canvas g3454;
        internal System.Windows.Shapes.Ellipse circle3456;
        internal System.Windows.Shapes.Path path3458;
        internal System.Windows.Controls.RadioButton tabBrowser;
        internal System.Windows.Controls.Canvas Layer_3;
        internal System.Windows.Controls.Canvas g3352;
        internal System.Windows.Shapes.Ellipse circle3354;
        internal System.Windows.Controls.Canvas g3356;
        internal System.Windows.Shapes.Path path3358;
        internal System.Windows.Shapes.Path path3360;
        internal System.Windows.Controls.RadioButton tabRss;
        internal System.Windows.Controls.Canvas Layer_4;
        internal System.Windows.Controls.Canvas g3397;
        internal System.Windows.Shapes.Path path3399;
        internal System.Windows.Shapes.Path path3401;
        internal System.Windows.Controls.Canvas g3403;
        internal System.Windows.Shapes.Ellipse circle3405;
        internal System.Windows.Controls.Canvas g3407;
        internal System.Windows.Shapes.Path path3409;
        internal System.Windows.Shapes.Path path3411;
        internal System.Windows.Shapes.Path path3413;
        internal System.Windows.Controls.Grid grdNewFeeds;
        internal System.Windows.Controls.TextBlock txtNewFeeds;
        internal System.Windows.Controls.RadioButton tabHistory;
        internal System.Windows.Controls.Canvas Layer_5;
        internal System.Windows.Controls.Canvas g3433;
        internal System.Windows.Shapes.Path path3435;
        internal System.Windows.Shapes.Path path3437;
        internal System.Windows.Shapes.Ellipse circle3439;
        internal System.Windows.Controls.Canvas g3441;
        internal System.Windows.Shapes.Path path3443;
        internal System.Windows.Shapes.Path path3445;
        internal System.Windows.Controls.RadioButton tabDisk;
        internal System.Windows.Controls.Canvas Layer_6;
        internal System.Windows.Shapes.Ellipse circle3384;
        internal System.Windows.Controls.Canvas g3386;
        internal System.Windows.Shapes.Path path3388;
        internal System.Windows.Controls.RadioButton tabBurn;
        internal System.Windows.Controls.Canvas Layer_7;
        internal System.Windows.Shapes.Ellipse circle3369;
        internal System.Windows.Controls.Canvas g3371;
        internal System.Windows.Shapes.Path path3373;
        internal System.Windows.Shapes.Path path3375;
        internal LorleVia.DownloadPanel panelDownload;
        internal LorleVia.SearchPanel panelSearch;
        internal LorleVia.BrowserPanel panelBrowser;
        internal LorleVia.HistoryPanel panelHistory;
        internal LorleVia.DiskPanel panelDisk;
        internal LorleVia.RssPanel panelRSS;
        internal LorleVia.BurnerPanel panelDVD;
        internal LorleVia.PlayTab panelPlay;

        internal System.Windows.Controls.ListView messagesList;
        private bool _contentLoaded;

        private static VD.Core.Instrumentation.Logger logger = VD.Core.Instrumentation.Logger.Instance;
        public static string WM_UPGRADE = "Upgrade";

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((TelmeLin.Main)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
                    ((TelmeLin.Main)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Main_Loaded);
                    ((TelmeLin.Main)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.Window_KeyDown);
                    ((TelmeLin.Main)(target)).LocationChanged += new System.EventHandler(this.Window_LocationChanged);
                    ((TelmeLin.Main)(target)).SizeChanged += new System.Windows.SizeChangedEventHandler(this.Window_SizeChanged);
                    return;
                case 3:
                    this.MenuContextItemCopy = ((System.Windows.Controls.MenuItem)(target));

                    this.MenuContextItemCopy.Click += new System.Windows.RoutedEventHandler(this.MenuContextItemCopy_Click);

                    return;
                case 4:
                    this.grdMain = ((System.Windows.Controls.Grid)(target));
                    return;
                case 5:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_Click);
                    return;
                case 6:
                    this.MinimizeMenuItem = ((System.Windows.Controls.MenuItem)(target));

                    this.MinimizeMenuItem.Click += new System.Windows.RoutedEventHandler(this.MinimizeMenuItem_Click);

                    return;
                case 7:
                    this.MinimizeTrayMenuItem = ((System.Windows.Controls.MenuItem)(target));

                    this.MinimizeTrayMenuItem.Click += new System.Windows.RoutedEventHandler(this.MinimizeTrayMenuItem_Click);

                    return;
                case 8:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ExitMenuItem_Click);
                    return;
                case 9:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 10:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 11:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 12:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 13:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 14:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 15:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ViewMenuItem_Click);
                    return;
                case 16:
                    this.mnuDetailsView = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuDetailsView.Checked += new System.Windows.RoutedEventHandler(this.ExplorerMode_Checked);
                    this.mnuDetailsView.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ExplorerMode_PreviewMouseLeftButtonUp);

                    return;
                case 17:
                    this.mnuTilesView = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuTilesView.Checked += new System.Windows.RoutedEventHandler(this.ExplorerMode_Checked);
                    this.mnuTilesView.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ExplorerMode_PreviewMouseLeftButtonUp);

                    return;
                case 18:
                    this.DisplayEventsListMenuItem = ((System.Windows.Controls.MenuItem)(target));

                    this.DisplayEventsListMenuItem.Click += new System.Windows.RoutedEventHandler(this.DisplayEventsListMenuItem_Click);

                    return;
                case 19:
                    this.DisplaySidebarListMenuItem = ((System.Windows.Controls.MenuItem)(target));

                    this.DisplaySidebarListMenuItem.Click += new System.Windows.RoutedEventHandler(this.DisplaySidebarListMenuItem_Click);

                    return;
                case 20:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.SettingsMenuItem_Click);
                    return;
                case 21:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ExportSettingsMenuItem_Click);
                    return;
                case 22:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ImportSettingsMenuItem_Click);
                    return;
                case 23:
                    this.EnableHistoryMenuItem = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 24:
                    this.EnableProxyMenuItem = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 25:
                    this.EnableSchedulerMenuItem = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 26:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.CheckForUpdatesMenuItem_Click);
                    return;
                case 27:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 28:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 29:
                    this.RegisterMenuItem = ((System.Windows.Controls.MenuItem)(target));

                    this.RegisterMenuItem.Click += new System.Windows.RoutedEventHandler(this.RegisterMenuItem_Click);

                    return;
                case 30:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 31:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 32:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 33:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 34:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 35:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.AboutMenuItem_Click);
                    return;
                case 36:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 37:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 38:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.TestAllMenuItem_Click);
                    return;
                case 39:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);
                    return;
                case 40:
                    this.PlusSupport = ((System.Windows.Controls.MenuItem)(target));

                    this.PlusSupport.Click += new System.Windows.RoutedEventHandler(this.NavigateMenuItem_Click);

                    return;
                case 41:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ReportAProblemMenuItem_Click);
                    return;
                case 42:
                    this.mnuDev = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 43:
                    this.mnuDevIP = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuDevIP.Click += new System.Windows.RoutedEventHandler(this.mnuDevIP_Click);

                    return;
                case 44:
                    this.mnuAutoDetectLocation = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 45:
                    this.mnuSystemLanguage = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 46:
                    this.mnuDevOpenBroadcastsURL = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuDevOpenBroadcastsURL.Click += new System.Windows.RoutedEventHandler(this.mnuDevOpenBroadcastsURL_Click);

                    return;
                case 47:
                    this.mnuDevForceBroadcastsCheck = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuDevForceBroadcastsCheck.Click += new System.Windows.RoutedEventHandler(this.mnuDevForceBroadcastsCheck_Click);

                    return;
                case 48:
                    this.mnuDevClearFilesAndCheck = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuDevClearFilesAndCheck.Click += new System.Windows.RoutedEventHandler(this.mnuDevClearFilesAndCheck_Click);

                    return;
                case 49:
                    this.mnuDevMassPingTest = ((System.Windows.Controls.MenuItem)(target));

                    this.mnuDevMassPingTest.Click += new System.Windows.RoutedEventHandler(this.mnuDevMassPingTest_Click);

                    return;
                case 50:
                    this.lblAppVersion = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 51:
                    this.animActivity = ((LorleVia.GifImage)(target));

                    ((System.Windows.UIElement)this.animActivity).MouseEnter += new System.Windows.Input.MouseEventHandler(this.animActivity_MouseEnter);

                    return;
                case 52:
                    this.backMessagePanel = ((LorleVia.MessagePanel)(target));
                    return;
                case 53:
                    this.svSideScroll = ((System.Windows.Controls.ScrollViewer)(target));
                    return;
                case 56:
                    this.tabPlay = ((System.Windows.Controls.RadioButton)(target));

                    this.tabPlay.Checked += new System.Windows.RoutedEventHandler(this.tabPlay_Checked);

                    return;
                case 57:
                    this.path3424 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 58:
                    this.tabDownload = ((System.Windows.Controls.RadioButton)(target));

                    this.tabDownload.Checked += new System.Windows.RoutedEventHandler(this.tabDownload_Checked);

                    return;
                case 59:
                    this.Layer_1 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 60:
                    this.g3337 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 61:
                    this.circle3339 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 62:
                    this.g3341 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 63:
                    this.path3343 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 64:
                    this.grdActiveTasks = ((System.Windows.Controls.Grid)(target));
                    return;
                case 65:
                    this.txtActiveTasks = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 66:
                    this.tabSearch = ((System.Windows.Controls.RadioButton)(target));

                    this.tabSearch.Checked += new System.Windows.RoutedEventHandler(this.tabSearch_Checked);

                    return;
                case 67:
                    this.Layer_2 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 68:
                    this.g3454 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 69:
                    this.circle3456 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 70:
                    this.path3458 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 71:
                    this.tabBrowser = ((System.Windows.Controls.RadioButton)(target));

                    this.tabBrowser.Checked += new System.Windows.RoutedEventHandler(this.tabBrowser_Checked);

                    return;
                case 72:
                    this.Layer_3 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 73:
                    this.g3352 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 74:
                    this.circle3354 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 75:
                    this.g3356 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 76:
                    this.path3358 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 77:
                    this.path3360 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 78:
                    this.tabRss = ((System.Windows.Controls.RadioButton)(target));

                    this.tabRss.Checked += new System.Windows.RoutedEventHandler(this.tabRss_Checked);

                    return;
                case 79:
                    this.Layer_4 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 80:
                    this.g3397 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 81:
                    this.path3399 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 82:
                    this.path3401 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 83:
                    this.g3403 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 84:
                    this.circle3405 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 85:
                    this.g3407 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 86:
                    this.path3409 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 87:
                    this.path3411 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 88:
                    this.path3413 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 89:
                    this.grdNewFeeds = ((System.Windows.Controls.Grid)(target));
                    return;
                case 90:
                    this.txtNewFeeds = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 91:
                    this.tabHistory = ((System.Windows.Controls.RadioButton)(target));

                    this.tabHistory.Checked += new System.Windows.RoutedEventHandler(this.tabHistory_Checked);

                    return;
                case 92:
                    this.Layer_5 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 93:
                    this.g3433 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 94:
                    this.path3435 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 95:
                    this.path3437 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 96:
                    this.circle3439 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 97:
                    this.g3441 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 98:
                    this.path3443 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 99:
                    this.path3445 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 100:
                    this.tabDisk = ((System.Windows.Controls.RadioButton)(target));

                    this.tabDisk.Checked += new System.Windows.RoutedEventHandler(this.tabDisk_Checked);

                    return;
                case 101:
                    this.Layer_6 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 102:
                    this.circle3384 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 103:
                    this.g3386 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 104:
                    this.path3388 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 105:
                    this.tabBurn = ((System.Windows.Controls.RadioButton)(target));

                    this.tabBurn.Checked += new System.Windows.RoutedEventHandler(this.tabBurn_Checked);

                    return;
                case 106:
                    this.Layer_7 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 107:
                    this.circle3369 = ((System.Windows.Shapes.Ellipse)(target));
                    return;
                case 108:
                    this.g3371 = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 109:
                    this.path3373 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 110:
                    this.path3375 = ((System.Windows.Shapes.Path)(target));
                    return;
                case 111:
                    ((System.Windows.Controls.Border)(target)).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.BurningButton_MouseUp);
                    return;
                case 112:
                    this.panelDownload = ((LorleVia.DownloadPanel)(target));
                    return;
                case 113:
                    this.panelSearch = ((LorleVia.SearchPanel)(target));
                    return;
                case 114:
                    this.panelBrowser = ((LorleVia.BrowserPanel)(target));
                    return;
                case 115:
                    this.panelHistory = ((LorleVia.HistoryPanel)(target));
                    return;
                case 116:
                    this.panelDisk = ((LorleVia.DiskPanel)(target));
                    return;
                case 117:
                    this.panelRSS = ((LorleVia.RssPanel)(target));
                    return;
                case 118:
                    this.panelDVD = ((LorleVia.BurnerPanel)(target));
                    return;
                case 119:
                    this.panelPlay = ((LorleVia.PlayTab)(target));
                    return;
                case 120:
                    this.messagesList = ((System.Windows.Controls.ListView)(target));

                    this.messagesList.LayoutUpdated += new System.EventHandler(this.messagesList_LayoutUpdated);
                    this.messagesList.KeyDown += new System.Windows.Input.KeyEventHandler(this.messagesList_KeyDown);

                    return;
                case 121:
                    ((System.Windows.Controls.GridViewColumnHeader)(target)).Click += new System.Windows.RoutedEventHandler(this.SortEventsClick);
                    return;
                case 122:
                    ((System.Windows.Controls.GridViewColumnHeader)(target)).Click += new System.Windows.RoutedEventHandler(this.SortEventsClick);
                    return;
                case 123:
                    ((System.Windows.Controls.GridViewColumnHeader)(target)).Click += new System.Windows.RoutedEventHandler(this.SortEventsClick);
                    return;
            }
            this._contentLoaded = true;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 2:
                    System.Windows.EventSetter eventSetter = new System.Windows.EventSetter();
                    eventSetter.Event = System.Windows.Controls.Control.MouseDoubleClickEvent;
                    eventSetter.Handler = new System.Windows.Input.MouseButtonEventHandler(this.messagesList_MouseDoubleClick);
                    ((System.Windows.Style)(target)).Setters.Add(eventSetter);
                    eventSetter = new System.Windows.EventSetter();
                    eventSetter.Event = System.Windows.FrameworkElement.LoadedEvent;
                    eventSetter.Handler = new System.Windows.RoutedEventHandler(this.eventListItem_Initialized);
                    ((System.Windows.Style)(target)).Setters.Add(eventSetter);
                    return;
                case 54:
                    ((System.Windows.Controls.Primitives.RepeatButton)(target)).IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.btnSideScrollDown_IsVisibleChanged);
                    ((System.Windows.Controls.Primitives.RepeatButton)(target)).Click += new System.Windows.RoutedEventHandler(this.btnSideScrollUp_Click);
                    return;
                case 55:
                    ((System.Windows.Controls.Primitives.RepeatButton)(target)).IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.btnSideScrollDown_IsVisibleChanged);
                    ((System.Windows.Controls.Primitives.RepeatButton)(target)).Click += new System.Windows.RoutedEventHandler(this.btnSideScrollDown_Click);
                    return;
            }
        }
    }
}
