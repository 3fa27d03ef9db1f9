/*
 * Tab item whose IsSelected setter drives both the marker box visibility and the label style,
 * looked up by key in the application's resources, with each change announced through
 * AbstractNpcObject.
 */
using HRMSApp.ViewModels.Base;
using Xamarin.Forms;

namespace HRMSApp.Models
{
    public class TabsModel : AbstractNpcObject
    {
        /// <summary>
        /// Defaults to the unselected style so a tab looks right before IsSelected is set; this
        /// lookup runs at construction, so the resource key must already exist then.
        /// </summary>
        private Style _tabStyle = (Style)Application.Current.Resources["ProfileUnSelectedTabLabel"];
        public int Id { get; set; }
        public string Name { get; set; }

        private bool _isVisibleTabBox;
        public bool IsVisibleTabBox
        {
            get { return _isVisibleTabBox; }
            set { _isVisibleTabBox = value; OnPropertyChanged("IsVisibleTabBox"); }
        }

        public Style TabStyle
        {
            get { return _tabStyle; }
            set { _tabStyle = value; OnPropertyChanged("TabStyle"); }
        }

        private bool _IsSelected { get; set; }
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
                // True shows the box and applies ProfileSelectedTabLabel, false hides it and
                // restores ProfileUnSelectedTabLabel; setting the same value again still raises
                // all three notifications.
                if (IsSelected)
                {
                    IsVisibleTabBox = true;
                    TabStyle = (Style)Application.Current.Resources["ProfileSelectedTabLabel"];
                }
                else
                {
                    IsVisibleTabBox = false;
                    TabStyle = (Style)Application.Current.Resources["ProfileUnSelectedTabLabel"];
                }
            }
        }

    }
}
