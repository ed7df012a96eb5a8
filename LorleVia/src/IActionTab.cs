using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorleVia
{
    /// <summary>
    /// A panel that the main window's action button serves while the panel is shown.
    /// </summary>
    public interface IActionTab
    {
        string MainButtonCaption { get; }

        void MainButtonClick_Handler(object sender, RoutedEventArgs e);
    }

    /// <summary>
    /// A panel that also takes the main window's text field.
    /// </summary>
    public interface IActionTextTab : IActionTab
    {
        string TextFieldCaption { get; }

        void TextFieldChanged_Handler(object sender, TextChangedEventArgs e);

        /// <summary>Enter was pressed in the text field.</summary>
        void TextFieldCompleted_Handler(object sender, KeyEventArgs e);
    }
}
