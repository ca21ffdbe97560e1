/*
 * Stands in for the host's view-model base of a window that can be locked; the plug-in uses none of its members.
 */
namespace PluginSupport.ViewModels
{
    public abstract class LockUnlockViewModel : NotifyPropertyChangedBase
    {
    }
}
