/*
 * Bug report window whose DataContext is a ReportABugViewModel. It closes itself when the view
 * model raises CloseWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using LorleVia.ViewModel;
using VD.Core.Common;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for ReportABug.xaml
    /// </summary>    
    public partial class ReportABug : Window
    {

        public ReportABug()
        {
            InitializeComponent();

            // Starts with empty fields and limits the screenshot browser to common image file
            // types.
            ReportABugViewModel dc = new ReportABugViewModel("","","");
            dc.CloseWindow += new EventHandler(dc_CloseWindow);
            this.DataContext = dc;
            fldBrowse.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png, *.tiff, *.bmp, *.gif) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png; *.tiff; *.bmp; *.gif";
        }

        public ReportABug(string shortDescription, string howToReproduce, string typeofProblem)
        {
            InitializeComponent();

            // Prefills the report fields from the caller. This overload leaves the browse field's
            // file filter unset.
            ReportABugViewModel dc = new ReportABugViewModel(shortDescription,howToReproduce,typeofProblem);
            dc.CloseWindow += new EventHandler(dc_CloseWindow);
            this.DataContext = dc;
        }

        private void dc_CloseWindow(object sender, EventArgs e)
        {
            this.Close();
        }

    }

}
