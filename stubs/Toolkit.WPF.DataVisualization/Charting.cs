// Stand-in for the WPF charting library (Toolkit.WPF.DataVisualization, System.Windows.Controls.DataVisualization
// of the WPF Toolkit): Chart, LineSeries and DataPoint as WPFCommonControls's DimmingChart uses them. A plain line chart: the
// series reads X/Y of its items through the value paths and draws them on a 0..255 grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Toolkit.WPF.DataVisualization.Charting
{
    /// <summary>A chart holding one series as its content.</summary>
    public class Chart : ContentControl
    {
    }

    /// <summary>One point of a series: the item's independent (X) and dependent (Y) values.</summary>
    public class DataPoint
    {
        private readonly object _item;
        private readonly LineSeries _series;

        internal DataPoint(LineSeries series, object item)
        {
            _series = series;
            _item = item;
        }

        public object IndependentValue { get { return LineSeries.ReadPath(_item, _series.IndependentValuePath); } }
        public object DependentValue { get { return LineSeries.ReadPath(_item, _series.DependentValuePath); } }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; _series.InvalidateVisual(); }
        }
        private bool _isSelected;
    }

    /// <summary>A line through the items of ItemsSource, in their order.</summary>
    public class LineSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(LineSeries),
                new PropertyMetadata(null, (d, e) => ((LineSeries)d).OnItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable)));

        private readonly List<DataPoint> _dataPoints = new List<DataPoint>();
        private const double Range = 255;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string IndependentValuePath { get; set; }
        public string DependentValuePath { get; set; }

        public IEnumerable<DataPoint> DataPoints { get { return _dataPoints; } }

        internal static object ReadPath(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path)) return item;
            var prop = item.GetType().GetProperty(path);
            return prop == null ? null : prop.GetValue(item, null);
        }

        private void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged oldColl) oldColl.CollectionChanged -= OnCollectionChanged;
            if (newSource is INotifyCollectionChanged newColl) newColl.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateVisual();
        }

        private void Rebuild()
        {
            _dataPoints.Clear();
            if (ItemsSource != null)
            {
                foreach (var item in ItemsSource)
                {
                    if (item is INotifyPropertyChanged npc)
                    {
                        npc.PropertyChanged -= OnItemChanged;
                        npc.PropertyChanged += OnItemChanged;
                    }
                    _dataPoints.Add(new DataPoint(this, item));
                }
            }
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            var pen = new Pen(Brushes.SteelBlue, 1.5);
            dc.DrawRectangle(Brushes.Transparent, new Pen(Brushes.Gray, 1), new Rect(0, 0, ActualWidth, ActualHeight));
            Point? last = null;
            foreach (var dp in _dataPoints)
            {
                // This stub places points on a fixed 0..255 scale of the control's size, unlike
                // the toolkit's LineSeries, which lays its points out on the chart's axes.
                var p = new Point(Convert.ToDouble(dp.IndependentValue) * ActualWidth / Range,
                                  ActualHeight - Convert.ToDouble(dp.DependentValue) * ActualHeight / Range);
                if (last.HasValue) dc.DrawLine(pen, last.Value, p);
                dc.DrawEllipse(dp.IsSelected ? Brushes.Red : Brushes.SteelBlue, null, p, 3, 3);
                last = p;
            }
        }
    }
}
