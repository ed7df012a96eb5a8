using System.Windows;
using VD.Core.ErrorManagement;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for DevMessagesWindow.xaml
    /// </summary>
    public partial class DevMessagesWindow : Window
    {
        #region Static & Constructor
        /// <summary>
        /// Created on first read of Instance. The private constructor makes this the only instance.
        /// </summary>
        private static DevMessagesWindow instance;

        private DevMessagesWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Static Properties
        /// <summary>
        /// Singleton instance of the DevMessagesWindow
        /// </summary>
        public static DevMessagesWindow Instance
        {
            get
            {
                if (instance == null)
                {
                    // Building a Window needs an STA thread, so Instance is first read on the UI
                    // thread.
                    instance = new DevMessagesWindow();
                }
                return instance;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Both URL properties read and write the TextBlocks directly, so the getters return
        /// exactly what is displayed.
        /// </summary>
        public string NotificationsURL
        {
            get 
            {
                return this.txtNotificationsURL.Text;
            }
            set 
            {
                this.txtNotificationsURL.Text = value;
            }
        }

        public string MessagesURL
        {
            get
            {
                return this.txtMessagesURL.Text;
            }
            set
            {
                this.txtMessagesURL.Text = value;
            }
        }
        #endregion
    }
}
