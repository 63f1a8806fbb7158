// Stand-in for Prism's DelegateCommand and DelegateCommand<T> (namespace Prism.Commands): ICommands over
// delegates. ObservesCanExecute(() => Prop) raises CanExecuteChanged whenever the owner of Prop reports
// that Prop changed, so a bound button enables and disables with it.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action executeMethod;
        private readonly Func<bool> canExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            // Unlike Prism, which throws ArgumentNullException for a null delegate, this stub
            // accepts one without a check.
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public bool CanExecute(object parameter) => canExecuteMethod();

        public void Execute(object parameter) => executeMethod();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Re-raises CanExecuteChanged when the observed property of its owner changes.</summary>
        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            // Unlike Prism, which makes the observed expression the command's can-execute test,
            // this stub only raises CanExecuteChanged and keeps canExecuteMethod, so a command
            // built without one stays executable.
            var member = (MemberExpression)canExecuteExpression.Body;
            var owner = Expression.Lambda<Func<object>>(member.Expression).Compile()();
            if (owner is INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged += (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == member.Member.Name)
                    {
                        RaiseCanExecuteChanged();
                    }
                };
            }
            return this;
        }
    }

    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public bool CanExecute(object parameter) => canExecuteMethod(Cast(parameter));

        public void Execute(object parameter) => executeMethod(Cast(parameter));

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        private static T Cast(object parameter) => parameter == null ? default(T) : (T)parameter;
    }
}
