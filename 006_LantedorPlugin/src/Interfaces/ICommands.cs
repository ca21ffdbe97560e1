/*
 * Declares groups of WPF ICommand properties for a live-video context menu, live camera movement
 * and zoom, and a replay context menu; each implementer supplies the command objects, and the
 * interfaces only expose them.
 */
using System.Windows.Input;

namespace LantedorPlugin.Interfaces
{
    public interface ILiveVideoContexMenuCommands
    {
        ICommand GotoPresetCommand { get; }

        ICommand ReplayCommand { get; }
    }

    public interface ILiveVideoCameraCommands
    {
        ICommand MoveCommand { get; }

        ICommand StopMovingCommand { get; }

        ICommand ZoomCommand { get; }
    }

    public interface IReplayVideoContextMenuCommands
    {
        ICommand PrintImageCommand { get; }

        ICommand CopyClipBoardCommand { get; }

        ICommand SaveImageCommand { get; }

        ICommand ExportVideoCommand { get; }

        ICommand MarkStopCommand { get; }

        ICommand MarkStartCommand { get; }
    }
}
