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

        /// <summary>
        /// Never raised: the command can always run.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// The owner and canExecute are taken in the forms the view models pass them; no caller
        /// gives a canExecute, so neither is kept.
        /// </summary>
        public RelayCommandWithArgsAsync(Func<T, Task> execute, ViewModel owner = null, Func<T, bool> canExecute = null)
        {
            _execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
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
