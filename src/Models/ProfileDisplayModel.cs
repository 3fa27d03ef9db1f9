/*
 * Display items derived from AbstractNpcObject; ProfileDisplayList raises OnPropertyChanged for
 * DisplayList whenever it is set.
 */
using HRMSApp.ViewModels.Base;

namespace HRMSApp.Models
{
    public class ProfileDisplayModel : AbstractNpcObject
    {
        /// <summary>
        /// Title and Description are auto-properties and raise no change notice.
        /// </summary>
        public string Title { get; set; }
        public string Description { get; set; }
    }
    public class ProfileDisplayList : AbstractNpcObject
    {
        private object _displayList = new object();
        public ProfileDisplayList()
        {
            // This goes through the setter, so a change notice is raised during construction as
            // well.
            DisplayList = new object();
        }
        public object DisplayList
        {
            get => _displayList; set
            {
                _displayList = value;
                OnPropertyChanged(nameof(DisplayList));
            }
        }
    }
}
