using System.Windows;
using System.Windows.Controls;
using VD.Core.ErrorManagement;
using VD.Core.DVDBurning;
using System.Linq;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for BurnerPanel.xaml
    /// </summary>
    public partial class BurnerPanel : UserControl
    {
        /// <summary>
        /// Only copy is offered. Masking it with AllowedEffects gives None when the drag source
        /// does not allow copying.
        /// </summary>
        private static DragDropEffects dropEffect = DragDropEffects.Copy;

        public BurnerPanel()
        {
            this.InitializeComponent();

            // Sort index by OrderIndex
            this.lvFiles.Items.SortDescriptions.Clear();
            // Rows always show in OrderIndex order whatever order they were added in. Clearing
            // first keeps a single sort key.
            this.lvFiles.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("OrderIndex", System.ComponentModel.ListSortDirection.Ascending));
        }

        private void lvFiles_DragEnter(object sender, DragEventArgs e)
        {
            Window wnd = UIHelper.GetParentWindow(this);

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // DropTargetHelper is told the computed effect in both branches, including None.
                e.Effects = e.AllowedEffects & dropEffect;
                DropTargetHelper.DragEnter(wnd, e.Data, e.GetPosition(this), e.Effects);
            }
            else
            {
                e.Effects = DragDropEffects.None;
                DropTargetHelper.DragEnter(wnd, e.Data, e.GetPosition(this), e.Effects);
            }

            // Marked handled so parent elements do not also process this drag event.
            e.Handled = true;
        }

        private void lvFiles_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = e.AllowedEffects & dropEffect;
            }
            else
            {
                e.Effects = System.Windows.DragDropEffects.None;
            }

            DropTargetHelper.DragOver(e.GetPosition(this), e.Effects);

            e.Handled = true;
        }

        private void lvFiles_DragLeave(object sender, DragEventArgs e)
        {
            DropTargetHelper.DragLeave(e.Data);

            e.Handled = true;
        }

        private void lvFiles_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = e.AllowedEffects & dropEffect;
            }
            else
            {
                e.Effects = System.Windows.DragDropEffects.None;
            }

            DropTargetHelper.Drop(e.Data, e.GetPosition(this), e.Effects);

            // Files reach the view model only when Copy survived the mask and the DataContext is a
            // BurnerViewModel. Otherwise the drop is ignored.
            if (e.Effects == System.Windows.DragDropEffects.Copy)
            {
                if (this.DataContext != null && this.DataContext is ViewModel.BurnerViewModel)
                {
                    ViewModel.BurnerViewModel viewModel = this.DataContext as ViewModel.BurnerViewModel;
                    viewModel.AcceptFileDrop(e.Data);
                }
            }

            e.Handled = true;
        }

        private void HandleColumnHeaderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The column is held at 100, the width set in the XAML. Any resize snaps back here.
            if (e.NewSize.Width != 100)
            {
                e.Handled = true;

                GridViewColumnHeader header = sender as GridViewColumnHeader;
                header.Column.Width = 100;
            }
        }

        private void lvFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A fresh list of the selected items is pushed on every change. Every row must be a
            // BurnItem, or Cast throws.
            if (this.DataContext is ViewModel.BurnerViewModel)
            {
                ((ViewModel.BurnerViewModel)this.DataContext).SelectedBurnItems = lvFiles.SelectedItems.Cast<VD.Core.DVDBurning.BurnItem>().ToList();
            }
        }
    }
}
