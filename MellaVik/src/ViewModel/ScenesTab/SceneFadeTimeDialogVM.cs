/*
 * A view model for a dialog that picks a scene fade time as days, hours, minutes and seconds in
 * four combo boxes, held as a total number of seconds. Whenever a combo selection changes,
 * UpdateDataLists recomputes the total and trims the lists, so the finer units offer coarser steps
 * as the total grows. It then snaps each selection to the nearest remaining item. AttachToDialog
 * shows the dialog and keeps the starting total, and the cancel command restores that total.
 */
namespace MellaVik.ViewModel.ScenesTab
{
	#region usings

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Input;
	using MVVMBase;
	using MVVMBase.BaseViewModels;

	#endregion usings

	public sealed class SceneFadeTimeDialogVM : ViewModelBase
	{
		#region vars

		public const string TimeFormat = "{0,2:00}";

		/// <summary>
		/// Range limits in seconds, e.g. 4*3600 + 33*60 = 16380; UpdateDataLists uses them to
		/// choose which items stay in each list.
		/// </summary>
		private const int _4h33m = 16380;
		private const int _4h33m3s = 16383;
		private const int _4h34m = 16440;

		private const int _1d21h30m = 163800;
		public const int _1d21h30m30s = 163830;
		private const int _1d21h31m = 163860;

		private const int _11d = 950400;
		private const int _11d9h = 982800;
		private const int _11d9h3m = 982980;

		ICommand _closeSaveSfDialog;
		ICommand _closeSfDialog;

		int _totalFadeTime;
		SceneFadeTimeDialog _dialog;
		int _backupTime;

		#endregion vars

		#region ctor

		/// <summary>
		/// Every combo is filled and TotalFadeTime is zeroed before the four handlers are attached,
		/// so those first selections do not run UpdateDataLists.
		/// </summary>
		public SceneFadeTimeDialogVM()
		{
			DaysVM = new DaysComboVM() { AutoSelectAfterRefresh = true };
			HoursVM = new HoursComboVM() { AutoSelectAfterRefresh = true };
			MinutesVM = new MinutesComboVM() { AutoSelectAfterRefresh = true };
			// SecondsVM needs this back-reference because its Over1d21h30m30s property reads
			// TotalFadeTime.
			SecondsVM = new SecondsComboVM() { AutoSelectAfterRefresh = true, ParentVM = this };
			TotalFadeTime = 0;
			OKClicked = false;
			DaysVM.SelectItemHandler += UpdateDataLists;
			HoursVM.SelectItemHandler += UpdateDataLists;
			MinutesVM.SelectItemHandler += UpdateDataLists;
			SecondsVM.SelectItemHandler += UpdateDataLists;
			Initialize();
		}

		public override void Initialize()
		{
			DaysVM.Select(0);
			HoursVM.Select(0);
			MinutesVM.Select(0);
			SecondsVM.Select(0);
		}

		#endregion ctor

		#region methods

		/// <summary>
		/// Runs after any combo selection changes and shapes the hour, minute and seconds lists to
		/// the current total in seconds.
		/// </summary>
		void UpdateDataLists(object sender, PropertyChangedEventArgsWithValue<ComboItem<int, string>> e)
		{
			// Handlers are detached while lists are refreshed and reselected, so the Select calls
			// below do not re-enter this method; they are re-attached at the end.
			DaysVM.SelectItemHandler -= UpdateDataLists;
			HoursVM.SelectItemHandler -= UpdateDataLists;
			MinutesVM.SelectItemHandler -= UpdateDataLists;
			SecondsVM.SelectItemHandler -= UpdateDataLists;

			// The total is read once, before any list is trimmed or reselected, and every range
			// test below uses that value.
			int total = this.TotalFadeTime;
			// The combo that raised the event is not refreshed, and the days list is never
			// refreshed here.
			if (sender is HoursComboVM == false) { HoursVM.RefreshDataList(); }
			if (sender is MinutesComboVM == false) { MinutesVM.RefreshDataList(); }
			if (sender is SecondsComboVM == false) { SecondsVM.RefreshDataList(); }
			// parse value
			Func<IEnumerable<ComboItem<int, string>>, int, int> parser = (items, vl) =>
			{
				if (items == null) { return 0; }
				int min = 0;
				foreach (ComboItem<int, string> it in items)
				{
					// Finds the item nearest to vl; on a tie the earlier item wins because the
					// test is strict. With seconds 10..50 in steps of 10 and vl 45, both 40 and 50
					// are 5 away and 40 is kept.
					if (Math.Abs(it.Item - vl) < Math.Abs(min - vl))
					{
						min = it.Item;
					}
				}
				return items.FirstOrDefault(p => p.Item == min).Item;
			};

			// From 16380 to 16439 seconds, seconds stay at 0 to 3 or a multiple of 10.
			if (_4h33m <= total && total < _4h34m)
			{
				var sci = SecondsVM.GetSelected();
				List<ComboItem<int, string>> needRemove = SecondsVM.DataList.Where(p => (p.Item > 3) && (p.Item % 10 != 0)).ToList();
				foreach (ComboItem<int, string> it in needRemove) { SecondsVM.DataList.Remove(it); }
				sci = parser(SecondsVM.DataList, sci);
				SecondsVM.Select(sci);
			}

			// From 16440 up to 163799 seconds, only multiples of 10 remain.
			if (_4h34m <= total && total < _1d21h30m)
			{
				var sci = SecondsVM.GetSelected();
				List<ComboItem<int, string>> needRemove = SecondsVM.DataList.Where(p => (p.Item % 10) != 0).ToList();
				foreach (ComboItem<int, string> it in needRemove) { SecondsVM.DataList.Remove(it); }
				sci = parser(SecondsVM.DataList, sci);
				SecondsVM.Select(sci);
			}

			// seconds list can handles 10s steps and 30s
			if (_1d21h30m <= total && total <= _1d21h30m30s)
			{
				var sci = SecondsVM.GetSelected();
				// From 163800 to 163830 seconds inclusive, only 0, 10, 20 and 30 remain.
				List<ComboItem<int, string>> needRemove = SecondsVM.DataList.Where(p => (p.Item % 10 != 0) || (p.Item > 30)).ToList();
				foreach (ComboItem<int, string> it in needRemove) { SecondsVM.DataList.Remove(it); }
				sci = parser(SecondsVM.DataList, sci);
				SecondsVM.Select(sci);
			}

			// hours/minutes lists easiest ones
			if (_11d <= total)
			{
				// hours
				var hi = HoursVM.GetSelected();
				// From 11 days (950400 s) on, hours are limited to 0 to 9, and from 982800 s
				// minutes to 0 to 3.
				List<ComboItem<int, string>> needRemove = HoursVM.DataList.Where(p => (p.Item > 9)).ToList();
				foreach (ComboItem<int, string> it in needRemove) { HoursVM.DataList.Remove(it); }
				hi = parser(HoursVM.DataList, hi);
				HoursVM.Select(hi);
				// minutes
				if (_11d9h <= total)
				{
					var mei = MinutesVM.GetSelected();
					needRemove = MinutesVM.DataList.Where(p => (p.Item > 3)).ToList();
					foreach (ComboItem<int, string> it in needRemove) { MinutesVM.DataList.Remove(it); }
					mei = parser(MinutesVM.DataList, mei);
					MinutesVM.Select(mei);
				}
			}

			// out-of-range default values
			if (_11d9h3m < total)
			{
				// A total above 982980 needs 11 days, since 10d 23h 59m 59s is only 950399 s, so
				// this clamps the selection to 11d 9h 3m 0s.
				SecondsVM.Select(000);
				MinutesVM.Select(003);
				HoursVM.Select(009);
			}

			// Raises the change notice for Over1d21h30m30s so bound views read it again.
			SecondsVM.UpdateControl();

			// re-attach events
			DaysVM.SelectItemHandler += UpdateDataLists;
			HoursVM.SelectItemHandler += UpdateDataLists;
			MinutesVM.SelectItemHandler += UpdateDataLists;
			SecondsVM.SelectItemHandler += UpdateDataLists;
		}

		#endregion methods

		#region commands

		public ICommand CloseSaveSFDialog
		{
			get
			{
				// The command is created on first read and reused afterwards.
				return _closeSaveSfDialog ?? (_closeSaveSfDialog = new CommandBase(CloseAndSave));
			}
			set
			{
				_closeSaveSfDialog = value;
			}
		}

		/// <summary>
		/// Closes the dialog and marks the result as accepted; it does nothing if no dialog is
		/// attached.
		/// </summary>
		void CloseAndSave(object obj)
		{
			if(null == _dialog) { return; }
			_dialog.Close();
			OKClicked = true;
		}

		public ICommand CloseSFDialog
		{
			get
			{
				return _closeSfDialog ?? (_closeSfDialog = new CommandBase(CloseOnly));
			}
			set
			{
				_closeSfDialog = value;
			}
		}

		void CloseOnly(object obj)
		{
			if (null == _dialog) { return; }
			_dialog.Close();
			// Restores the total captured by AttachToDialog, discarding any edits made in the
			// combos.
			TotalFadeTime = _backupTime;
			OKClicked = false;
		}

		#endregion commands

		#region properties

		public DaysComboVM DaysVM { get; set; }
		public HoursComboVM HoursVM { get; set; }
		public MinutesComboVM MinutesVM { get; set; }
		public SecondsComboVM SecondsVM { get; set; }

		/// <summary>
		/// The getter rebuilds the value from the four selections on each read, so the field only
		/// caches the last result.
		/// </summary>
		public int TotalFadeTime
		{
            get
            {
				_totalFadeTime = (DaysVM.GetSelected() * 24 * 60 * 60) + (HoursVM.GetSelected() * 60 * 60) + (MinutesVM.GetSelected() * 60) + SecondsVM.GetSelected();
				return _totalFadeTime;
            }
            set
            {
				// Splits seconds into units, e.g. 90061 gives 1 day, then 3661 gives 1 hour, 61
				// gives 1 minute and 1 second.
				_totalFadeTime = value;
				DaysVM.Select(_totalFadeTime / 86400);
				int leftovers = _totalFadeTime % 86400; 
				HoursVM.Select(leftovers / 3600);
				leftovers = leftovers % 3600; 
				MinutesVM.Select(leftovers / 60);
				leftovers = leftovers % 60; 
				SecondsVM.Select(leftovers);
			}
        }

		public bool OKClicked { get; set; }

		#endregion properties

		#region methods

		/// <summary>
		/// The starting total is saved before ShowDialog so that CloseOnly can put it back.
		/// </summary>
		public void AttachToDialog(SceneFadeTimeDialog dlg)
		{
			_dialog = dlg;
			dlg.DataContext = this;
			_backupTime = TotalFadeTime;
			dlg.ShowDialog();
		}

		public string GetDHMS()
		{
			// Builds e.g. "1d 2h 3m 4s " with no zero padding and a trailing space.
			return DaysVM.GetSelected() + "d " + HoursVM.GetSelected() + "h " + MinutesVM.GetSelected() + "m " + SecondsVM.GetSelected() + "s ";
		}

		#endregion methods
	}

	#region ComboList classes

	public sealed class DaysComboVM : PrimiBasicComboVM<int>
	{
		public DaysComboVM() : base(DaysList.List, null) { }

		protected override string GetItemDispName(int data)
		{
			// TimeFormat pads to two digits, so 5 shows as "05".
			return string.Format(SceneFadeTimeDialogVM.TimeFormat, data);
		}
	}

	public static class DaysList
	{
		public static readonly IEnumerable<int> List;

		static DaysList()
		{
			// Day items run from 0 to 11; hours, minutes and seconds use 0 to 23, 0 to 59 and 0 to
			// 59.
			List = new List<int>();
			for (int i = 0; i <= 11; i++)
			{
				((List<int>)List).Add(i);
			}
		}
	}

	public sealed class HoursComboVM : PrimiBasicComboVM<int>
	{
		public HoursComboVM() : base(HoursList.List, null) { }

		protected override string GetItemDispName(int data)
		{
			return string.Format(SceneFadeTimeDialogVM.TimeFormat, data);
		}
	}

	public static class HoursList
	{
		public static readonly IEnumerable<int> List;

		static HoursList()
		{
			List = new List<int>();
			for (int i = 0; i <= 23; i++)
			{
				((List<int>)List).Add(i);
			}
		}
	}

	public sealed class MinutesComboVM : PrimiBasicComboVM<int>
	{
		public MinutesComboVM() : base(MinutesList.List, null) { }

		protected override string GetItemDispName(int data)
		{
			return string.Format(SceneFadeTimeDialogVM.TimeFormat, data);
		}
	}

	public static class MinutesList
	{
		public static readonly IEnumerable<int> List;

		static MinutesList()
		{
			List = new List<int>();
			for (int i = 0; i <= 59; i++)
			{
				((List<int>)List).Add(i);
			}
		}
	}

	public sealed class SecondsComboVM : PrimiBasicComboVM<int>
	{
		public SecondsComboVM() : base(SecondsList.List, null) { }
		public SceneFadeTimeDialogVM ParentVM { get; set; }

		/// <summary>
		/// Returns true when no parent is set or the total is at most 163830 s. Above that limit,
		/// reading it selects 0 seconds and returns false.
		/// </summary>
		public bool Over1d21h30m30s
		{
			get
			{
				if (ParentVM == null) { return true; }
				bool isOver = (ParentVM.TotalFadeTime > SceneFadeTimeDialogVM._1d21h30m30s);
				if (isOver) { Select(0); return false; } 
				return true; 
			}
		}

		protected override string GetItemDispName(int data)
		{
			return string.Format(SceneFadeTimeDialogVM.TimeFormat, data);
		}

		public void UpdateControl()
		{
			OnPropertyChanged(() => Over1d21h30m30s);
		}
	}

	public static class SecondsList
	{
		public static readonly IEnumerable<int> List;

		static SecondsList()
		{
			List = new List<int>();
			for (int i = 0; i <= 59; i++)
			{
				((List<int>)List).Add(i);
			}
		}
	}

	#endregion ComboList classes
}
