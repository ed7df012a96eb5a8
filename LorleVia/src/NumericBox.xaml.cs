/*
 * Limits typed input to digits that keep the value within MinValue and MaxValue. The text length
 * is capped at the longer digit string of the two bounds. Once the box is full, typing overwrites
 * digits instead of inserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for NumericBox.xaml
    /// </summary>
    public partial class NumericBox
    {
        public NumericBox()
        {
            this.InitializeComponent();

            this.PreviewTextInput += new TextCompositionEventHandler(NumericBox_PreviewTextInput);
        }

        private void NumericBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int result;
            bool isPreviewHandled = true; 
            // Input that does not parse as an int, such as a letter or a lone "-", is swallowed,
            // because isPreviewHandled starts true.
            if (Int32.TryParse(e.Text, out result))
            {
                // For example, MaxValue 100 and MinValue 0 give a length of 3.
                int length = Math.Max(MaxValue.ToString().Length, MinValue.ToString().Length);

                if(Text.Length < length || SelectionLength > 0)
                {
                    string tmpText;
                    if(SelectionLength > 0)
                    {
                        // Builds the text as it would look after the typed digit replaces the
                        // selection.
                        tmpText = Text.Remove(SelectionStart, SelectionLength).Insert(CaretIndex > SelectionStart ? CaretIndex - SelectionLength : CaretIndex, e.Text);
                    }else
                    {
                        tmpText = Text.Insert(CaretIndex, e.Text);
                    }
                    if(tmpText.Length <= length && Int32.TryParse(tmpText, out result))
                    {
                        // The digit is let through only if the result lies within MinValue and
                        // MaxValue inclusive.
                        isPreviewHandled = result < MinValue || result > MaxValue;
                    }
                }
                else
                {
                    string tmpText;
                    int nextCaret;
                    
                    // Overwrite mode. With the caret at the end, the text restarts as the single
                    // typed digit. Otherwise the digit at the caret is replaced, so with MaxValue
                    // 100, typing 5 into "099" at caret 1 gives "059".
                    if (CaretIndex == length)
                    {
                        tmpText = e.Text;
                        nextCaret = 1;
                    }
                    else
                    {
                        tmpText = Text.Remove(CaretIndex, 1).Insert(CaretIndex, e.Text);
                        nextCaret = CaretIndex + 1;
                    }

                    result = Int32.Parse(tmpText);
                    // Here the result must lie strictly between the bounds.
                    if(result > MinValue && result < MaxValue)
                    {
                        Text = tmpText;
                        CaretIndex = nextCaret;
                        // Stays handled because the text was already set directly.
                        isPreviewHandled = true;
                    }

                }
                
            }

            // Eat the input if it was not valid. 
            e.Handled = isPreviewHandled;
        }

        /// <summary>
        /// Both bounds default to 0 until set.
        /// </summary>
        public int MaxValue { get; set; }

        public int MinValue { get; set; }
    }
}
