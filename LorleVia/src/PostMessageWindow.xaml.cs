/*
 * Dialog that collects a caption and a message body. Send just closes, leaving both boxes filled,
 * while Cancel first clears both through the property setters, so the caller reads MessageCaption
 * and MessageText after Close to see what was entered. The counter follows the caption length via
 * key events and the caption setter.
 */
using System.Windows;
using System.Windows.Input;

namespace LorleVia
{
    public partial class PostMessageWindow : Window
    {
        #region Constructor

        public PostMessageWindow()
        {
            this.InitializeComponent();
            this.txtMessgeCaption.Focus();
        }

        #endregion Constructor

        #region Methods

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Clearing through the properties lets the caller tell a cancel from a send by the
            // caption and text it reads back after Close.
            this.MessageCaption = null;
            this.MessageText = null;
            this.Close();
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void txtMessgeCaption_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires before the pressed key changes the text, so this count lags one
            // keystroke until the KeyUp handler below refreshes it.
            this.txtCount.Text = this.txtMessgeCaption.Text.Length.ToString();
        }

        private void txtMessgeCaption_KeyUp(object sender, KeyEventArgs e)
        {
            this.txtCount.Text = this.txtMessgeCaption.Text.Length.ToString();
        }
        #endregion Methods

        #region Properties

        public string MessageCaption
        {
            get
            {
                return this.txtMessgeCaption.Text;
            }

            set
            {
                this.txtMessgeCaption.Text = value;

                // Caret and counter are only touched for non-empty text, so assigning empty or
                // null leaves the counter at its previous number.
                if (!string.IsNullOrEmpty(this.txtMessgeCaption.Text))
                {
                    this.txtMessgeCaption.CaretIndex = this.txtMessgeCaption.Text.Length;
                    this.txtCount.Text = this.txtMessgeCaption.Text.Length.ToString();
                }
            }
        }

        public string MessageText
        {
            get
            {
                return this.txtMessgeText.Text;
            }

            set
            {
                this.txtMessgeText.Text = value;

                if (!string.IsNullOrEmpty(this.txtMessgeText.Text))
                {
                    this.txtMessgeText.CaretIndex = this.txtMessgeText.Text.Length;
                }
            }
        }

        #endregion Properties
    }
}
