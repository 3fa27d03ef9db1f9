using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace HRMSApp.ViewModels.Base
{
    /// <summary>
    /// Command that runs an async delegate with its parameter as T. A null parameter or one of
    /// another type arrives as default(T). Exceptions from the delegate are caught here, so a
    /// failing handler leaves the screen as it was.
    /// </summary>
    public class RelayCommandWithArgsAsync<T> : ICommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        /// <summary>
        /// Never raised: whether the command can run is fixed when it is created.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public RelayCommandWithArgsAsync(Func<T, Task> execute, ViewModel owner = null, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(Cast(parameter));
        }

        public async void Execute(object parameter)
        {
            try
            {
                await _execute(Cast(parameter));
            }
            catch (Exception)
            {
            }
        }

        private static T Cast(object parameter)
        {
            return parameter is T value ? value : default(T);
        }
    }
}
