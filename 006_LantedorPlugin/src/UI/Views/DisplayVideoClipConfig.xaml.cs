/*
 * Edits a clip's retrieval time through a local picker mirrored into a UTC picker, and ToXml
 * builds a DisplayVideoClipAction from the UTC value.
 */
using System;
using System.Xml.Linq;
using LantedorPlugin.Actions;

namespace LantedorPlugin.UI.Views
{
    /// <summary>
    /// Interaction logic for DisplayVideoClipConfig.xaml
    /// </summary>
    public partial class DisplayVideoClipConfig
    {
        #region Properities

        public XDocument ToXml
        {
            get
            {
                var action = new DisplayVideoClipAction(_dateTimePickerGMT.Value);
                return action.ToXml();
            }
        }

        #endregion Properities

        #region Constructor

        public DisplayVideoClipConfig(DisplayVideoClipAction actionSpec)
        {
            InitializeComponent();

            // Without an action spec the local picker keeps its designer default.
            if(actionSpec != null)
                _dateTimePickerLocal.Value = actionSpec.RetrievalTime.ToLocalTime();

            // The handler is attached after the loaded value is set, so the UTC picker is synced
            // explicitly on the next line; at UTC+9, local 18:00 shows as 09:00.
            _dateTimePickerLocal.ValueChanged += DateTimePickerLocalValueChanged;
            _dateTimePickerGMT.Value = _dateTimePickerLocal.Value.ToUniversalTime();
        }

        #endregion Constructor

        #region Private Functions

        private void DateTimePickerLocalValueChanged(object sender, EventArgs e)
        {
            _dateTimePickerGMT.Value = _dateTimePickerLocal.Value.ToUniversalTime();
        }

        #endregion Private Functions
    }
}
