/*
 * Single-field posting dialog with a length counter capped at 140 characters. Send closes keeping
 * the text, Cancel clears it through MessageText before closing, and the caller reads MessageText
 * afterwards.
 */
using System.Windows;
using System.Windows.Input;

namespace LorleVia
{
    public partial class PostMessageWindowTwitter : Window
    {
        #region Constructor

        public PostMessageWindowTwitter()
        {
            this.InitializeComponent();
            this.txtMessgeText.Focus();
        }

        #endregion Constructor

        #region Methods

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.MessageText = null;
            this.Close();
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void txtMessgeText_KeyUp(object sender, KeyEventArgs e)
        {
            // Above 140 characters the counter keeps its last value and the key-up is marked
            // handled, so typing from 140 to 141 characters leaves it showing 140.
            if (this.txtMessgeText.Text.Length > 140)
            {
                e.Handled = true;
                return;
            }

            this.txtCount.Text = this.txtMessgeText.Text.Length.ToString();
        }

        #endregion Methods

        #region Properties

        public string MessageText
        {
            get
            {
                return this.txtMessgeText.Text;
            }

            set
            {
                this.txtMessgeText.Text = value;

                // Setting the text here never refreshes the counter; only the KeyUp handler does.
                if (!string.IsNullOrEmpty(this.txtMessgeText.Text))
                {
                    this.txtMessgeText.CaretIndex = this.txtMessgeText.Text.Length;
                }
            }
        }

        #endregion Properties
    }
}
