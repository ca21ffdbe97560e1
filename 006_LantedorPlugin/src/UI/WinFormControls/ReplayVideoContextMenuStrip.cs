/*
 * Builds a WinForms context menu for replay video from a command set the caller supplies. It has
 * six items in two groups split by a separator, and CreateMenuItem wires each item to one command
 * of the IReplayVideoContextMenuCommands object.
 */
using System.Windows.Forms;
using System.Windows.Input;
using LantedorPlugin.Interfaces;
using LantedorPlugin.Properties;

namespace LantedorPlugin.UI.WinFormControls
{
    /// <summary>
    /// Context menu of a replay video: one item per replay command, each running its command.
    /// </summary>
    public class ReplayVideoContextMenuStrip : ContextMenuStrip
    {
        #region Private Fields

        private IReplayVideoContextMenuCommands _commands;

        #endregion

        #region Constructors

        public ReplayVideoContextMenuStrip(IReplayVideoContextMenuCommands commands)
        {
            _commands = commands;

            // Items appear in the order they are added, so these calls set the menu's order. The
            // separator keeps the copy, print and save items apart from the mark and export items.
            CreateMenuItem(Resources.ContextMenuCopyToClipboard, _commands.CopyClipBoardCommand);
            CreateMenuItem(Resources.ContextMenuPrintImage, _commands.PrintImageCommand);
            CreateMenuItem(Resources.ContextMenuSaveImage, _commands.SaveImageCommand);
            Items.Add(new ToolStripSeparator());
            CreateMenuItem(Resources.ContextMenuMarkStart, _commands.MarkStartCommand);
            CreateMenuItem(Resources.ContextMenuMarkStop, _commands.MarkStopCommand);
            CreateMenuItem(Resources.ContextMenuExportVideo, _commands.ExportVideoCommand);
        }

        #endregion Constructors

        #region Private Methods

        private void CreateMenuItem(string text, ICommand command)
        {
            var menuItem = new ToolStripMenuItem(text);
            // CanExecute is checked at each click rather than when the item is made, so a command
            // that is unavailable then does nothing on that click while its item stays enabled.
            menuItem.Click += (sender, e) =>
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            };
            Items.Add(menuItem);
        }

        #endregion
    }
}
