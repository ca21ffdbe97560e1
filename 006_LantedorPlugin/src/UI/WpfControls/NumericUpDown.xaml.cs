using System;
using System.Windows;
using System.Windows.Controls;

namespace LantedorPlugin.UI.WpfControls
{
    /// <summary>
    /// WPF wrapper over the WinForm NumericUpDown
    /// </summary>
    public partial class NumericUpDown : UserControl
    {
        /// <summary>
        /// Defaults to 0; changes flow both ways between this property and the hosted box.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = 
            DependencyProperty.Register("Value", typeof(decimal), typeof(NumericUpDown), 
                                         new UIPropertyMetadata(new decimal(0), new PropertyChangedCallback(SelectedValueChanged)));

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public NumericUpDown()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pushes a bound Value into the hosted box; the equality check keeps the box's
        /// ValueChanged from echoing back and looping.
        /// </summary>
        private static void SelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (NumericUpDown)d;
            // The WinForms setter throws outside the box's Minimum and Maximum (0 to 100 by
            // default), so the number is clamped to them first and Value may be set back to it.
            var value = Math.Max(ctrl._numPreRecordTime.Minimum, Math.Min(ctrl._numPreRecordTime.Maximum, (decimal)e.NewValue));
            if (!ctrl._numPreRecordTime.Value.Equals(value))
            {
                ctrl._numPreRecordTime.Value = value;
            }
        }

        private void _numPreRecordTime_ValueChanged(object sender, EventArgs e)
        {
            var num = sender as System.Windows.Forms.NumericUpDown;
            if (num != null)
            {
                // Skips writing when equal, so a change that came from the property does not set
                // it again.
                if (!Value.Equals(num.Value))
                {
                    Value = num.Value;
                }
            }
        }
    }
}
