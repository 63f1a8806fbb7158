/*
 * Reusable help element for a question: a ContentView whose compiled XAML is loaded in the
 * constructor. Callers supply a command and a file path through two bindable properties. Both
 * start as null and bind two-way unless a binding states otherwise.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionHelp : ContentView
    {
        /// <summary>
        /// Registered under the HelpCommand name, so XAML bindings and the wrapper property below
        /// read and write one stored value.
        /// </summary>
        public static BindableProperty HelpCommandProperty = BindableProperty.Create(
            propertyName: nameof(HelpCommand),
            returnType: typeof(ICommand),
            declaringType: typeof(QuestionHelp),
            defaultValue: default(ICommand),
            defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty FilePathProperty = BindableProperty.Create(
            propertyName: nameof(FilePath),
            returnType: typeof(string),
            declaringType: typeof(QuestionHelp),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay);

        public ICommand HelpCommand
        {
            get { return (ICommand)GetValue(HelpCommandProperty); }
            set { SetValue(HelpCommandProperty, value); }
        }

        public string FilePath
        {
            get { return (string)GetValue(FilePathProperty); }
            set { SetValue(FilePathProperty, value); }
        }

        public QuestionHelp()
        {
            InitializeComponent();
        }
    }
}
