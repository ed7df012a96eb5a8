/*
 * Pages a WPF collection view. Setting FilterTarget installs a filter that accepts only items
 * whose position in the source list falls inside the current page, optionally ANDed with
 * ExternalFilter, and it subscribes to collection changes. FillPageCollection rebuilds the row of
 * numbered page buttons around the current page and shows or collapses the previous and next arrow
 * columns. It runs on construction, on target change, on collection change and when Page or
 * PageSize changes. Clicking a button sets Page, which refreshes the view so the filter re-runs,
 * then rebuilds the buttons and raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

using System.Collections;

namespace LorleVia
{
	/// <summary>
	/// Interaction logic for ListViewPager.xaml
	/// </summary>
	public partial class ListViewPager : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The view being paged. Its SourceCollection must implement IList, because the filter and
        /// PageCount cast it.
        /// </summary>
        private ICollectionView collection;
        /// <summary>
        /// Items per page. While it is 0, PageCount is 0.
        /// </summary>
        private int pageSize;
        /// <summary>
        /// Zero-based index of the current page.
        /// </summary>
        private int page;

        public ListViewPager()
		{
			this.InitializeComponent();
            // No target exists yet, so this only clears the buttons and hides both arrows before
            // returning early.
            FillPageCollection();
		}

        /// <summary>
        /// List view data source 
        /// </summary>
        public ICollectionView FilterTarget
        {
            get
            {
                return collection;
            }
            set
            {
                // Detaches the handler from the previous view so that its changes no longer
                // rebuild the buttons.
                if (!Object.ReferenceEquals(collection, value) && collection != null)
                {
                    collection.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(collection_CollectionChanged);
                }
                collection = value;
                // The new value must not be null, since its Filter is assigned directly.
                collection.Filter = new Predicate<object>(Filter);
                collection.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(collection_CollectionChanged);

                FillPageCollection();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Predicate<object> ExternalFilter { get; set; }

        private bool Filter(object item)
        {
            // Position is taken from SourceCollection, not from the filtered view, so pages follow
            // source order. For example, with PageSize 10, page 2 accepts indexes 20 to 29. An
            // item not in the list gets -1 and is rejected.
            int itemIndex = ((IList)collection.SourceCollection).IndexOf(item);
            bool itemResult = itemIndex >= PageSize * page && itemIndex < PageSize * (page + 1);

            if (ExternalFilter == null)
            {
                return itemResult;
            }
            
            // ExternalFilter only narrows items within a page and does not repack pages, so a page
            // can show fewer than PageSize items.
            return ExternalFilter(item) && itemResult;
        }

        void collection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            FillPageCollection();
        }

        public void FillPageCollection()
        {
            // Detaches click handlers so the discarded buttons no longer call back into the pager.
            foreach (Button button in spPages.Children)
            {
                button.Click -= new RoutedEventHandler(button_Click);
            }

            spPages.Children.Clear();

            // Resets to the first page when the list shrinks below the current page.
            if (Page >= PageCount)
            {
                // Goes through the Page setter, which refreshes the view and calls this method
                // re-entrantly before the outer call continues. When PageCount is 0, Page is
                // already 0, so nothing changes.
                Page = 0;
            }

            btnFirst.Visibility = Page > 0 ? Visibility.Visible : Visibility.Hidden;
            // The first-arrow column shrinks to width 0 when the arrow is hidden and is 60
            // otherwise. The last-arrow column below works the same way.
            gdMain.ColumnDefinitions[0].Width = new GridLength((btnFirst.Visibility == Visibility.Hidden ? 0 : 60));

            btnLast.Visibility = Page < (PageCount - 1) ? Visibility.Visible : Visibility.Hidden;
            gdMain.ColumnDefinitions[2].Width = new GridLength((btnLast.Visibility == Visibility.Hidden ? 0 : 60));

            if (FilterTarget == null)
            {
                return;
            }

            IList list = (IList)collection.SourceCollection;

            // Five pages on each side of the current one, so the window spans up to ten numbered
            // buttons.
            int itemsPerSide = 10 / 2;

            int startIndex;
            int endIndex;

            // Centered window. For example, with 20 pages and Page 8, the window covers indexes 3
            // to 12, shown as 4 to 13, with shortcut buttons for 1 and 20 added below.
            if(Page >= itemsPerSide && (Page + itemsPerSide) <= PageCount)
            {
                startIndex = Page - itemsPerSide;
                endIndex = Page + itemsPerSide;
            }
            else if (Page > itemsPerSide && (Page + itemsPerSide) > PageCount)
            {
                // Near the end the window shifts left to keep ten buttons. For example, with 20
                // pages and Page 17, leftIndent is 2 and start is 10, showing 11 to 20 plus a
                // shortcut for 1.
                int leftIndent = Page + itemsPerSide  - PageCount ;
                int setLeftIndex = (Page - itemsPerSide) - leftIndent;
                if (setLeftIndex > 0)
                {
                    startIndex = setLeftIndex;
                }
                else
                {
                    startIndex = 0;
                }

                endIndex = PageCount;
            }
            else if (Page < itemsPerSide && (Page + itemsPerSide) < PageCount )
            {
                // if we go from left side (in start of pages)
                // we need extend last item
                int rightIndent = itemsPerSide - Page;
                startIndex = 0;
                // For example, with 20 pages and Page 2, rightIndent is 3 and the end is 10,
                // showing 1 to 10 plus a shortcut for 20.
                int setRightIndex = Page + itemsPerSide  + rightIndent;
                if (setRightIndex < PageCount)
                {
                    endIndex = setRightIndex;
                }
                else
                {
                    endIndex = PageCount;
                }
            }
            else
            {
                // Every other case shows all pages. For example, with 8 pages and Page 3, the
                // numbered buttons are 1 to 8.
                startIndex = 0;
                endIndex = PageCount;
            }
                       
            // Adds a jump to page 1 when the window starts beyond index 1.
            if (startIndex > 1)
            {
                spPages.Children.Add(CreateButton("1", 0));
            }

            // With a single page, no numbered buttons are shown.
            if (PageCount > 1)
            {
            	for (int i = startIndex; i < endIndex; i++)
                {
                    spPages.Children.Add(CreateButton((i + 1).ToString(), i));
                }
            }

            if (endIndex < PageCount)
            {
                // Adds a jump to the last page when the window stops short of it.
                spPages.Children.Add(CreateButton(PageCount.ToString(),PageCount - 1));
            }

        }

        private Button CreateButton(string text, int pageIndex)
        {
             Button bt = new Button { 
                 Template = (ControlTemplate)Resources["PageButton"],
                 Margin = new Thickness(1,0,1,0)
             };
             bt.Content = new TextBlock{ Text=text,  
                 HorizontalAlignment = HorizontalAlignment.Center,
                 VerticalAlignment = VerticalAlignment.Center };
             bt.MinWidth = 20;
             bt.Click += new RoutedEventHandler(button_Click);
             // Tag holds the zero-based page index. It is read back by button_Click and by both
             // converters.
             bt.Tag = pageIndex;           

             bt.VerticalContentAlignment = VerticalAlignment.Center;
             bt.HorizontalContentAlignment = HorizontalAlignment.Center;

             Style btstyle = new Style(typeof(Button));

             Binding bndBackground = new Binding("Tag")
             {
                 RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                 Converter = new ButtonBackgroundConverter(this)
             };
             btstyle.Setters.Add(new Setter()
             {
                 Property = Button.TagProperty,
                 Value = bndBackground
             });

             // The current page's button is disabled, so it cannot be clicked again.
             Binding bndIsEnabled = new Binding("Tag")
             {
                 RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                 Converter = new ButtonEnabledConverter(this)
             };
             btstyle.Setters.Add(new Setter()
             {
                 Property = Button.IsEnabledProperty,
                 Value = bndIsEnabled
             });

             // The current page's button gets a LightGray background and the others get White.
             // These bindings watch Tag, not Page, so the highlight stays correct only because the
             // buttons are recreated on every page change.
             BindingOperations.SetBinding(bt,Button.BackgroundProperty,bndBackground);

             bt.Style = btstyle;
            
            return bt;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Tag was stored as a boxed int in CreateButton.
            int btIndex = (int)((Button)sender).Tag;

            Page = btIndex;
        }

        /// <summary>
        /// Holds the pager so that each conversion can compare the button's page against the live
        /// Page value.
        /// </summary>
        protected class ButtonBackgroundConverter : IValueConverter
        {
            public ButtonBackgroundConverter(ListViewPager pager)
            {
                Pager = pager;
            }
            public ListViewPager Pager { get; set; }
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
            {                
                // For example, a Tag of 3 with Page 3 gives LightGray.
                if (value != null && value is int && (int)value == Pager.Page)
                {                    
                    return System.Windows.Media.Brushes.LightGray;
                }
                else
                {
                    return System.Windows.Media.Brushes.White;
                }
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return null; }
        }

        protected class ButtonEnabledConverter : IValueConverter
        {
            public ButtonEnabledConverter(ListViewPager pager)
            {
                Pager = pager;
            }
            public ListViewPager Pager { get; set; }
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {                
                // False for the current page and for a missing or non-int Tag.
                if (value != null && value is int && (int)value != Pager.Page)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return null; }
        }

        /// <summary>
        /// Applies the same page-range rule as Filter for a CollectionViewSource Filter event, but
        /// without ExternalFilter.
        /// </summary>
        protected void collection_Filter(object sender, FilterEventArgs e)
        {
            int itemIndex = ((IList)collection.SourceCollection).IndexOf(e.Item);            
            e.Accepted = itemIndex >= PageSize * page && itemIndex < PageSize * (page + 1);
        }

        /// <summary>
        /// Page size property
        /// </summary>
        public int PageSize
        {
            get
            {
                return pageSize;
            }
            // Changing the size renumbers the pages and re-applies the filter. Until it is set
            // (0), there are no pages.
            set
            {
                // Only a real change renumbers the pages and refreshes the view. PropertyChanged
                // is raised even when the value is unchanged.
                bool isChanged = !(pageSize == value);
                pageSize = value;
                if (isChanged)
                {
                    // The buttons are rebuilt first, which may reset Page to 0 and refresh the
                    // view through the Page setter. The view is then refreshed with the new size.
                    FillPageCollection();

                    if (collection != null)
                    {
                        collection.Refresh();
                    }
                }
                OnPropertyChanged("PageSize");
            }
        }

        /// <summary>
        /// Current page
        /// </summary>
        public int Page
        {
            get
            {
                return page;
            }
            set
            {
                // The value is not clamped here. Out-of-range pages are pulled back to 0 by
                // FillPageCollection.
                bool isChanged = !(page == value);
                page = value;
                if (isChanged)
                {
                    if (collection != null)
                    {
                        // The refresh comes before the rebuild so that the filter already uses the
                        // new page.
                        collection.Refresh();
                    }

                    FillPageCollection();
                    
                    OnPropertyChanged("Page");
                }
            }
        }

        /// <summary>
        /// Pages count
        /// </summary>
        public int PageCount
        {
            get
            {
                // Counts every source item, including any that ExternalFilter rejects.
                if (collection == null || PageSize == 0)
                    return 0;

                IList list = (IList)collection.SourceCollection;
                int itemsCount = list.Count;

                // Rounds up. For example, 25 items with PageSize 10 gives 2 remainder 5, so 3
                // pages.
                int pageCount = itemsCount / PageSize;
                if ((itemsCount % PageSize) > 0)
                    pageCount++;

                return pageCount;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            // This arrow is shown only before the last page, so it moves one page forward.
            Page++;
        }

        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // This arrow is shown only after the first page, so it moves one page back.
            Page--;
        }
    }

    

}
