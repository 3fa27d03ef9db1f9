// Stand-in for the FlowListView package (DLToolkit.Forms.Controls), which the registry does not serve.
// Only what the app's pages use: a ListView that lays its items out in rows of FlowColumnCount
// columns, each column built from FlowColumnTemplate with its item as BindingContext.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    /// <summary>
    /// How the columns share a row's width. Only recorded; the rows are not drawn.
    /// </summary>
    public enum FlowColumnExpand
    {
        None,
        Proportional
    }

    /// <summary>
    /// A list whose rows hold FlowColumnCount items side by side. The rows are the ListView's
    /// own items (each a list of up to FlowColumnCount items), so its cells are built like any
    /// ListView cell; each cell holds one view per item.
    /// </summary>
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IEnumerable), typeof(FlowListView), null,
                propertyChanged: (b, o, n) => ((FlowListView)b).OnFlowItemsSourceChanged(o as IEnumerable, n as IEnumerable));

        public static readonly BindableProperty FlowItemTappedCommandProperty =
            BindableProperty.Create(nameof(FlowItemTappedCommand), typeof(ICommand), typeof(FlowListView), null);

        private int _flowColumnCount = 1;
        private DataTemplate _flowColumnTemplate;

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
        }

        /// <summary>
        /// The items to show. Replacing it or changing it (when it raises CollectionChanged)
        /// rebuilds the rows; null shows nothing.
        /// </summary>
        public IEnumerable FlowItemsSource
        {
            get => (IEnumerable)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        public int FlowColumnCount
        {
            get => _flowColumnCount;
            set { _flowColumnCount = value; ReloadRows(); }
        }

        public DataTemplate FlowColumnTemplate
        {
            get => _flowColumnTemplate;
            set { _flowColumnTemplate = value; ReloadRows(); }
        }

        public FlowColumnExpand FlowColumnExpand { get; set; }

        /// <summary>
        /// Run with the tapped item when a column is tapped.
        /// </summary>
        public ICommand FlowItemTappedCommand
        {
            get => (ICommand)GetValue(FlowItemTappedCommandProperty);
            set => SetValue(FlowItemTappedCommandProperty, value);
        }

        /// <summary>
        /// The host calls this when the user taps the column showing item.
        /// </summary>
        public void FlowItemTap(object item)
        {
            if (FlowItemTappedCommand != null && FlowItemTappedCommand.CanExecute(item))
                FlowItemTappedCommand.Execute(item);
        }

        private void OnFlowItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnFlowItemsCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnFlowItemsCollectionChanged;
            ReloadRows();
        }

        private void OnFlowItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ReloadRows();
        }

        private void ReloadRows()
        {
            var source = FlowItemsSource;
            if (source == null)
            {
                ItemsSource = null;
                return;
            }
            int columns = FlowColumnCount < 1 ? 1 : FlowColumnCount;
            var items = source.Cast<object>().ToList();
            var rows = new List<List<object>>();
            for (int i = 0; i < items.Count; i += columns)
                rows.Add(items.Skip(i).Take(columns).ToList());
            ItemsSource = rows;
        }

        /// <summary>
        /// One row: a grid with one view per item, built from FlowColumnTemplate.
        /// </summary>
        private class FlowRowCell : ViewCell
        {
            private readonly FlowListView _list;

            public FlowRowCell(FlowListView list)
            {
                _list = list;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { ColumnSpacing = 0 };
                int columns = _list.FlowColumnCount < 1 ? 1 : _list.FlowColumnCount;
                for (int i = 0; i < columns; i++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                if (BindingContext is List<object> row && _list.FlowColumnTemplate != null)
                {
                    for (int i = 0; i < row.Count; i++)
                    {
                        var content = _list.FlowColumnTemplate.CreateContent();
                        var view = content as View ?? (content as ViewCell)?.View;
                        if (view == null)
                            continue;
                        view.BindingContext = row[i];
                        grid.Children.Add(view, i, 0);
                    }
                }
                View = grid;
            }
        }
    }

    /// <summary>
    /// The collection the view models hand to FlowItemsSource.
    /// </summary>
    public class FlowObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public FlowObservableCollection()
        {
        }

        public FlowObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
