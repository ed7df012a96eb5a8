using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using LorleVia.ViewModel;
using VD.Core;
using VD.Core.Common;

namespace LorleVia
{
    /// <summary>
    /// What the main window calls on the Feeds tab; the work is the view model's, which the panel
    /// makes when its controls are made. The panel checks the feeds every hour.
    /// </summary>
    public partial class RssPanel
    {
        private DispatcherTimer checkTimer;
        private bool scrollHooked;

        private RssPanelViewModel ViewModel
        {
            get { return (RssPanelViewModel)this.DataContext; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            var vm = new RssPanelViewModel();
            vm.SelectedFeedRefreshOptionSet += (s, args) => SetSelectedFeedMode(vm.SelectedFeedRefreshOption);
            vm.BrowseStarted += (s, args) => ControlScroll();
            vm.OnGoBack += (s, args) => ControlScroll();
            this.DataContext = vm;
            checkTimer = new DispatcherTimer { Interval = TimeSpan.FromHours(1) };
            checkTimer.Tick += (s, args) => vm.CheckFeeds();
            checkTimer.Start();
            // The lists' scroll viewers exist once their templates are applied.
            Loaded += (s, args) =>
            {
                if (scrollHooked)
                    return;
                scrollHooked = true;
                SetEndScrollAction();
            };
        }

        public event EventHandler<UrlEventArgs> Play
        {
            add { ViewModel.Play += value; }
            remove { ViewModel.Play -= value; }
        }

        public event EventHandler<UrlEventArgs> Browse
        {
            add { ViewModel.Browse += value; }
            remove { ViewModel.Browse -= value; }
        }

        public event EventHandler<DownloadEventArgs> Download
        {
            add { ViewModel.Download += value; }
            remove { ViewModel.Download -= value; }
        }

        public event EventHandler<EventArgs<string>> OpenSettings
        {
            add { ViewModel.OpenSettings += value; }
            remove { ViewModel.OpenSettings -= value; }
        }

        public event EventHandler<EventArgs<IList<MovieInfo>>> NewDownloadTasks
        {
            add { ViewModel.NewDownloadTasks += value; }
            remove { ViewModel.NewDownloadTasks -= value; }
        }

        public event EventHandler ActivityChange
        {
            add { ViewModel.ActivityChange += value; }
            remove { ViewModel.ActivityChange -= value; }
        }

        /// <summary>A feed is being read.</summary>
        public bool IsActive
        {
            get { return ViewModel.IsActive; }
        }

        /// <summary>The feeds changed in the settings.</summary>
        public void UpdatePanelData()
        {
            ViewModel.UpdatePanelData();
        }
    }
}
