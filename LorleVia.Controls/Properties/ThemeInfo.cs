using System.Windows;

// The default styles of HierarchicalComboBox and HierarchicalComboBoxItem (both set
// DefaultStyleKey) live in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
