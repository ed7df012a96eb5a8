using System;
using LorleVia.ViewModel;

namespace LorleVia
{
    /// <summary>
    /// What the main window calls on the Burn tab; the panel makes its view model when its
    /// controls are made.
    /// </summary>
    public partial class BurnerPanel
    {
        private BurnerViewModel ViewModel
        {
            get { return (BurnerViewModel)this.DataContext; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.DataContext = new BurnerViewModel();
        }

        /// <summary>Puts a file (a finished download) on the list to burn.</summary>
        public void AddFile(string fileName)
        {
            ViewModel.AddFile(fileName);
        }
    }
}
