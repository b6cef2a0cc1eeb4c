/*
 * Keeps the dimming curve window's point list, the DChart chart and the coordinate up-down
 * controls in step. A value typed into an up-down selects chart points along that axis. A point
 * picked on the chart moves focus to the matching row's editor. The list never keeps a row
 * selected. GetVisualChild does the visual-tree searches that reach the controls inside rows.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using HydraCommon;

namespace MellaVik
{
	public partial class DimmingCurveDialog : Window
	{
		public DimmingCurveDialog()
		{
			this.InitializeComponent();
		}

		public ICBusNetworkGlobalDelphiFunctions DelphiInterface
		{
			get;
			set;
		}

		private void SelectPoint(object sender, RoutedEventArgs e)
		{
			this.ListOfPoints.UnselectAll();
			// Only IntegerUpDown senders that hold a value go on; an empty box selects nothing.
			if (!(sender is Xceed.Wpf.Toolkit.IntegerUpDown integerUpDown))
			{
				return;
			}
			int? value = integerUpDown.Value;
			if (!value.HasValue)
			{
				return;
			}
			int coordinate = integerUpDown.Value.Value;
			// The axis the control edits gets the value and the other is passed as -1: XIUD at 40
			// sends (40, -1), and any other up-down at 40 sends (-1, 40).
			if (integerUpDown.Name.Equals("XIUD"))
			{
				this.DChart.SetPointSelected(coordinate, -1);
			}
			else
			{
				this.DChart.SetPointSelected(-1, coordinate);
			}
		}

		private void ListOfPoints_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Clearing on every change means the grid never shows a selected row; the chart
			// carries the selection instead.
			this.ListOfPoints.UnselectAll();
		}

		private void DChart_OnPointSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			this.ListOfPoints.UnselectAll();
			// The chart reports the point as a pair with X as Key and Y as Value. Rows match only
			// when both agree.
			KeyValuePair<int, int> keyValuePair = (KeyValuePair<int, int>)e.NewValue;
			foreach (object item in this.ListOfPoints.Items)
			{
				DataGridRow dataGridRow = this.ListOfPoints.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
				if (dataGridRow == null || !(dataGridRow.Item is WPFCommonControls.IDimmingPoint dimmingPoint) || dimmingPoint.X != keyValuePair.Key || dimmingPoint.Y != keyValuePair.Value)
				{
					continue;
				}
				DataGridCellsPresenter cellsPresenter = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
				// A row that has not been laid out has no cells presenter yet. Scrolling it into
				// view creates one, and the search is then repeated.
				if (cellsPresenter == null)
				{
					this.ListOfPoints.ScrollIntoView(dataGridRow, this.ListOfPoints.Columns[0]);
					cellsPresenter = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
				}
				// Focus goes to the up-down in the second cell (index 1) of the matching row.
				Xceed.Wpf.Toolkit.IntegerUpDown upDown = GetVisualChild<Xceed.Wpf.Toolkit.IntegerUpDown>((DataGridCell)cellsPresenter.ItemContainerGenerator.ContainerFromIndex(1));
				if (upDown != null)
				{
					upDown.Focus();
				}
			}
		}

		/// <summary>
		/// Depth-first search in child order. It returns the first Visual of type T below parent,
		/// or null if there is none; parent itself is never returned.
		/// </summary>
		private static T GetVisualChild<T>(Visual parent) where T : Visual
		{
			T result = default(T);
			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++)
			{
				Visual visual = (Visual)VisualTreeHelper.GetChild(parent, i);
				result = (visual as T) ?? GetVisualChild<T>(visual);
				if (result != null)
				{
					break;
				}
			}
			return result;
		}

		private void SelectToHighlight(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (!(sender is Xceed.Wpf.Toolkit.IntegerUpDown upDown))
			{
				return;
			}
			// Selecting all the text lets the next keystroke replace the whole value.
			TextBox textBox = GetVisualChild<TextBox>(upDown);
			if (textBox != null)
			{
				textBox.SelectAll();
			}
		}
	}
}
