/*
 * Builds the right-click menu for live video. It has a replay submenu with one item per
 * ReplayOffset enumerated for the camera and, when the camera has PTZ enabled, a preset item. Each
 * replay item carries its offset in Tag. Clicks call the injected commands after a CanExecute
 * check.
 */
using System;
using System.Windows.Forms;
using LantedorPlugin.Interfaces;
using LantedorPlugin.Models;
using LantedorPlugin.Properties;

namespace LantedorPlugin.UI.WinFormControls
{
    public class LiveVideoContextMenuStrip : ContextMenuStrip
    {
        #region Private Fields

        /// <summary>
        /// Command set the click handlers call; when it is null, a replay click only shows the
        /// no-video message and a preset click does nothing.
        /// </summary>
        private ILiveVideoContexMenuCommands _commands;
        private CameraModel _camera;

        #endregion

        #region Public Fields

        /// <summary>
        /// Copied from the camera at construction and not refreshed later.
        /// </summary>
        public bool IsPtzEnabled { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The camera must be stored before CreateReplayMenu runs, because the replay offsets are
        /// enumerated from it.
        /// </summary>
        public LiveVideoContextMenuStrip(ILiveVideoContexMenuCommands commands, CameraModel camera)
        {
            _commands = commands;
            IsPtzEnabled = camera.IsPtzEnabled;
            _camera = camera;

            CreateReplayMenu();
            CreatePresetMenu(IsPtzEnabled);
        }

        #endregion Constructors

        #region Private Methods

        private void CreatePresetMenu(bool ptzEnabled)
        {
            if (ptzEnabled)
                CreateSelectPresetsSubMenu();
        }

        private void CreateReplayMenu()
        {
            var replayMenu = new ToolStripMenuItem(Resources.ContextMenuReplay);
            var offsets = ReplayOffset.Enumerate(_camera);

            foreach (var offset in offsets)
            {
                // The offset is kept in Tag and read back in ReplayMenuItemClick.
                var replayMenuItem = new ToolStripMenuItem(offset.Label) { Tag = offset };                
                replayMenuItem.Click += ReplayMenuItemClick;
                replayMenu.DropDownItems.Add(replayMenuItem);
            }
            Items.Add(replayMenu);
        }

        private void CreateSelectPresetsSubMenu()
        {
            var setPresetMenuItem = new ToolStripMenuItem(Resources.ContextMenuSelectPresetSubMenu);
            setPresetMenuItem.Click += ToolStripGotoPresetMenuItemClick; 
            Items.Add(setPresetMenuItem);
        }

        private void ToolStripGotoPresetMenuItemClick(object sender, EventArgs e)
        {
            if (this._commands != null && _commands.GotoPresetCommand.CanExecute(null))
            {
                _commands.GotoPresetCommand.Execute(null);
            }
        }

        private void ReplayMenuItemClick(object sender, EventArgs e)
        {
            // Only items built in CreateReplayMenu are wired to this handler, so Tag holds the
            // ReplayOffset set there.
            var replayOffset = (ReplayOffset) (sender as ToolStripMenuItem).Tag;
            if (this._commands != null && _commands.ReplayCommand.CanExecute(replayOffset))
            {
                _commands.ReplayCommand.Execute(replayOffset);
            }
            else
            {
                // A missing command set or a refused CanExecute is reported as no replay video
                // found.
                MessageBox.Show(Resources.NoReplayVideoFoundToPlayMessage);
            }
        }

        #endregion
    }
}
