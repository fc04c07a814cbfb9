using System.Collections.ObjectModel;

namespace WPF_remote_customize_V0
{
    /// <summary>
    /// The modes shown in the list. It raises collection-change notices, so adding or removing a
    /// mode updates the bound list without a refresh.
    /// </summary>
    public class ModesList : ObservableCollection<Modes>
    {
    }
}
