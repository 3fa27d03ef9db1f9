using System.ComponentModel;

namespace HRMSApp.ViewModels.Base
{
    /// <summary>
    /// Base for every object the pages bind to. It raises PropertyChanged on every call, with no
    /// check for an unchanged value.
    /// </summary>
    public abstract class AbstractNpcObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
