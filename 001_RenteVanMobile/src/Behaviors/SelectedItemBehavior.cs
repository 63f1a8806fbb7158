using System.Windows.Input;
using Xamarin.Forms;

namespace RenteVan.Mobile.Behaviors
{
    /// <summary>
    /// ListViewで選択された項目をCommandに渡し、選択を解除するビヘイビア
    /// </summary>
    public class SelectedItemBehavior : Behavior<ListView>
    {
        /// <summary>
        /// Bindable, so XAML can bind the command to a view-model ICommand. It defaults to null.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SelectedItemBehavior), null);

        /// <summary>
        /// 選択された項目を引数に実行するコマンド
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Copies the ListView's current BindingContext so that a Command binding resolves against
        /// the page's view model.
        /// </summary>
        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            // ビヘイビアはビジュアルツリーに無いため、ListViewのBindingContextを引き継ぐ
            BindingContext = bindable.BindingContext;
            // Keeps that copy up to date when the ListView's context is set or replaced after the
            // behavior is attached.
            bindable.BindingContextChanged += OnBindingContextChanged;
            bindable.ItemSelected += OnItemSelected;
        }

        /// <summary>
        /// Removes both handlers and drops the copied context, so the detached behavior no longer
        /// reacts to this ListView or keeps its view model.
        /// </summary>
        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            bindable.ItemSelected -= OnItemSelected;
            BindingContext = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            BindingContext = ((ListView)sender).BindingContext;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // 選択解除によるnullは無視する（同じListViewの他のビヘイビアにも届く）
            if (e.SelectedItem == null)
            {
                return;
            }

            // When Command is null or CanExecute returns false the item is not passed on, but the
            // selection is still cleared below. Clearing it raises ItemSelected again with null,
            // which the early return above ignores, and lets the same row be tapped again.
            if (Command != null && Command.CanExecute(e.SelectedItem))
            {
                Command.Execute(e.SelectedItem);
            }

            ((ListView)sender).SelectedItem = null;
        }
    }
}
