/*
 * Provides an hours and minutes editor whose SelectedTime dependency property binds two-way by
 * default. An outside change to SelectedTime runs OnValuePropertyChanged, which routes it through
 * the Value setter into the text boxes; typing in either box runs checkTime, which writes
 * SelectedTime back when both boxes hold an in-range time. Value's getter reads the text boxes,
 * not the property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for TimePicker.xaml
    /// </summary>
    public partial class TimePicker : UserControl
    {
        /// <summary>
        /// Registered under the name SelectedTime to match the wrapper property; the default null
        /// means no time.
        /// </summary>
        public static DependencyProperty ValueProperty = DependencyProperty.Register(
            "SelectedTime", typeof(TimeSpan?), typeof(TimePicker), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnValuePropertyChanged));

        public TimePicker()
        {
            InitializeComponent();
            txtSplitter0.Text = ":";
            border.BorderBrush = txtHours.BorderBrush;
            this.Cursor = Cursors.IBeam;
        }

        public TimeSpan? SelectedTime
        {
            get
            {
                return (TimeSpan?)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, (object)value);
            }
        }

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var instance = d as TimePicker;
            if (e.NewValue == null)
            {
                instance.Value = null;
            }
            else
            {
                instance.Value = (TimeSpan)e.NewValue;
            }
        }

        public TimeSpan? Value
        {
            get
            {
                // Both boxes empty gives null; otherwise a box that fails to parse counts as 0 and
                // no range applies, so "30" and "15" give 1 day 6:15.
                if (String.IsNullOrEmpty(txtHours.Text) && String.IsNullOrEmpty(txtMins.Text))
                {
                    return null;
                }

                int hours;
                if (!int.TryParse(txtHours.Text, out hours)) hours = 0;

                int mins;
                if (!int.TryParse(txtMins.Text, out mins)) mins = 0;

                return new TimeSpan(hours, mins, 0);
            }
            set
            {
                if (value.HasValue)
                {
                    var t = value.Value;

                    // Only the Hours and Minutes components are shown, two digits each: 1.02:05
                    // appears as "02" and "05", dropping the day.
                    txtHours.Text = t.Hours.ToString("0#");
                    txtMins.Text = t.Minutes.ToString("0#");
                }
                else
                {
                    txtHours.Text = String.Empty;
                    txtMins.Text = String.Empty;
                }

                // Writing the hour box raises TextChanged first, so checkTime may briefly store
                // the new hour with the old minutes; this assignment leaves SelectedTime at the
                // requested value.
                SelectedTime = value;
            }
        }

        /// <summary>
        /// Checks the time for valid entered data.
        /// </summary>
        private void checkTime()
        {
            // Updates SelectedTime only for 0 to 23 hours and 0 to 59 minutes, e.g. 7 and 45 give
            // 27900 seconds; invalid or empty input keeps the last good value, so clearing the
            // boxes never sets null here.
            int hour = -1, mins = -1;

            if (int.TryParse(this.txtHours.Text, out hour))
            {
                if (hour >= 0 && hour < 24)
                {
                    if (int.TryParse(this.txtMins.Text, out mins))
                    {
                        if (mins >= 0 && mins < 60)
                        {
                            int totalSeconds = hour * 3600 + mins * 60;
                            
                            SelectedTime = TimeSpan.FromSeconds(totalSeconds);
                        }
                    }
                }
            }
        }

        private void txtHours_TextChanged(object sender, TextChangedEventArgs e)
        {
            checkTime();
        }

        private void txtMins_TextChanged(object sender, TextChangedEventArgs e)
        {
            checkTime();
        }
    }
}
