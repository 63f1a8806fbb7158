// Stand-in for the AiForms.SettingsView package (assembly SettingsView, namespace AiForms.Renderers):
// SettingsView, a TableView with the header height and cell colors the app's pages set, whose Root holds
// Sections, each a table section holding the pages' ViewCells. The cells get the view's BindingContext and
// the view as their Parent, as TableView's own cells do.
using System.Collections.Specialized;
using Xamarin.Forms;

namespace AiForms.Renderers
{
    /// <summary>A TableView whose Root holds Sections.</summary>
    [ContentProperty("Root")]
    public class SettingsView : TableView
    {
        public static readonly BindableProperty HeaderHeightProperty =
            BindableProperty.Create(nameof(HeaderHeight), typeof(double), typeof(SettingsView), -1d);

        public static new readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(SettingsView), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).SetValue(VisualElement.BackgroundColorProperty, newValue));

        public static readonly BindableProperty CellBackgroundColorProperty =
            BindableProperty.Create(nameof(CellBackgroundColor), typeof(Color), typeof(SettingsView), Color.Default);

        public static readonly BindableProperty CellTitleColorProperty =
            BindableProperty.Create(nameof(CellTitleColor), typeof(Color), typeof(SettingsView), Color.Default);

        public SettingsView()
        {
            Root = new SettingsRoot();
            Root.CollectionChanged += OnSectionsChanged;
        }

        /// <summary>The sections, in order.</summary>
        public new SettingsRoot Root { get; }

        /// <summary>Height of each section header.</summary>
        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        /// <summary>Background of the whole list; also sets the view's own background.</summary>
        public new Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        /// <summary>Background of every cell.</summary>
        public Color CellBackgroundColor
        {
            get => (Color)GetValue(CellBackgroundColorProperty);
            set => SetValue(CellBackgroundColorProperty, value);
        }

        /// <summary>Title text color of every cell.</summary>
        public Color CellTitleColor
        {
            get => (Color)GetValue(CellTitleColorProperty);
            set => SetValue(CellTitleColorProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            SetInheritedBindingContext(Root, BindingContext);
        }

        // A section added hands its cells, and the cells added to it later, this view as their Parent.
        private void OnSectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Section section in e.NewItems ?? new Section[0])
            {
                section.CollectionChanged += OnCellsChanged;
                OnCellsChanged(section, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new System.Collections.Generic.List<Cell>(section)));
            }
        }

        private void OnCellsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Cell cell in e.NewItems ?? new Cell[0])
            {
                cell.Parent = this;
            }
        }
    }

    /// <summary>The sections of a SettingsView.</summary>
    public class SettingsRoot : TableSectionBase<Section>
    {
    }

    /// <summary>A section of a SettingsView: a title and its cells.</summary>
    public class Section : TableSectionBase<Cell>
    {
    }
}
