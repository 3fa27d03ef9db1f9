using System.Windows.Input;
using HRMSApp.Models.Enums;

namespace HRMSApp.Models.Static
{
    /// <summary>
    /// One side menu row: caption, icon, the screen it opens and the command run on tap.
    /// </summary>
    public class DrawerPageItem
    {
        public string drawerpage_gridlabel { get; set; }
        public string drawerpage_gridimage { get; set; }
        public SideNavigationEnums NavigationType { get; set; }
        public ICommand Grid_ItemTapCommand { get; set; }
    }
}
