/*
 * Wraps a hosted number box as a WPF control with a bindable decimal Value and a Visible flag.
 * Value is synced both ways: SelectedValueChanged pushes changes into _presetNumber, and
 * PresetNumber_ValueChanged copies the box's value back into Value. Visible shows or hides the
 * control by switching wfh's width between 0 and DefaultWidth.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LantedorPlugin.UI.WpfControls
{
    /// <summary>
    /// WPF wrapper over the WinForm NumericUpDown
    /// </summary>
    public partial class PresetNumberUpDown : UserControl
    {
        /// <summary>
        /// Width that wfh gets when Visible turns true; a width wfh had before it was hidden is not
        /// kept.
        /// </summary>
        static double DefaultWidth = 60;

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal), typeof(PresetNumberUpDown),
                                         new UIPropertyMetadata(new decimal(0), new PropertyChangedCallback(SelectedValueChanged)));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(PresetNumberUpDown),
                                         new UIPropertyMetadata(true, new PropertyChangedCallback(VisibleChanged)));

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public PresetNumberUpDown()
        {
            InitializeComponent();
        }

        private static void SelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (PresetNumberUpDown)d;
            var value = (decimal)e.NewValue;
            // The box is only assigned when its value differs, so the push back from
            // PresetNumber_ValueChanged ends the round trip here.
            if (!ctrl._presetNumber.Value.Equals(value))
            {
                ctrl._presetNumber.Value = value;
            }
        }

        private static void VisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (PresetNumberUpDown)d;
            bool show = (bool)e.NewValue;
            // Visible=false on width 60 sets it to 0, and true again sets it to 60. A NaN width
            // matches neither test and is left unchanged.
            if (ctrl.wfh.Width == 0 && show)
            {
                ctrl.wfh.Width = DefaultWidth;
            }
            else if (ctrl.wfh.Width > 0 && !show)
            {
                ctrl.wfh.Width = 0;
            }
        }

        private void PresetNumber_ValueChanged(object sender, EventArgs e)
        {
            var num = sender as System.Windows.Forms.NumericUpDown;
            if (num != null)
            {
                // Only a differing value is copied, so the change raised by SelectedValueChanged
                // does not set Value a second time.
                if (!Value.Equals(num.Value))
                {
                    Value = num.Value;
                }
            }
        }
    }
}
