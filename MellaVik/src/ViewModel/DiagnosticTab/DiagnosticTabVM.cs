/*
 * View model for a dimmer unit's diagnostic log, shown as a fixed list of seventeen
 * description/value rows. The constructor seeds every row with placeholder text, and each named
 * string property reads or writes its row through GetInfo and then raises change notification.
 * Model2VM copies the unit's log attributes into these properties, adding unit text such as volts,
 * °C or s; the three run times are formatted by SecondsToPrettyTime. The update and clear commands
 * run the controller call on a new thread and marshal Model2VM back to the invoking thread's
 * dispatcher. The save command writes the current strings to a text file.
 */
using CBusLogicModel;
using CBusLogicModel.Units;
using CBusLogicModel.Units.ArcDimmer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using MellaVik.Mapping;
using MVVMBase;
using MellaVik.BaseViewModels;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Input;

namespace MellaVik.ViewModel.DiagnosticTab
{
    public class DiagnosticTabVM : DimarVMBase
    {
        #region Dinamic Variables
        /// <summary>
        /// Copy of Unit.DatabaseUnit, refreshed each time Model2VM runs past its null check.
        /// </summary>
        private bool _databaseUnit;

        /// <summary>
        /// Each command field is created by its property getter on first access and then reused; a
        /// property setter can replace it.
        /// </summary>
        private ICommand _clearLog = null;

        private ICommand _updateLog = null;

        private ICommand _saveLogToFile = null;

        /// <summary>
        /// Null when no controller was supplied. In that case the clear and update commands return
        /// at once and do nothing.
        /// </summary>
        private readonly ArcDimmerUnitController _controller = null;

        #region Observable Collections

        /// <summary>
        /// Row list bound to the view. The named properties below read and write its entries, so
        /// every description must appear exactly once.
        /// </summary>
        public ObservableCollection<DiagnosticInformation> DiagnosticInformations { get; set; } 
        #endregion
        #endregion
        public DiagnosticTabVM(ArcDimmerUnitController controller, CBusBaseModel unit, PelreNexConf conf)
        {
            _controller = controller;
            Unit = unit;
            Conf = conf;
            // The property has no initializer, so it is still null here and a new collection is
            // created.
            DiagnosticInformations = DiagnosticInformations ?? new ObservableCollection<DiagnosticInformation>();
            // Each description string must match the one its property passes to GetInfo; otherwise
            // that property throws on access.
            DiagnosticInformations.Add(new DiagnosticInformation("L1MaxVoltage", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("L2MaxVoltage", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("L3MaxVoltage", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("MinOperatingTemp", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("MaxOperatingTemp", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("MainsFailureCount", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("L1TimeOperatingWithLoss", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("L2TimeOperatingWithLoss", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("L3TimeOperatingWithLoss", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("TimeAbove50Deg", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("TimeAbove60Deg", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("TimeAbove70Deg", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("TotalRunTime", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("CurrentRunTime", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("LastRunTime", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("ResetCount", "Test"));
            DiagnosticInformations.Add(new DiagnosticInformation("StackOverflowCount", "Test"));
        }
        private DiagnosticInformation GetInfo(string description)
        {
            // Single throws InvalidOperationException when no row or more than one row has this
            // description. Adding or renaming a row therefore needs the same change in the
            // constructor and in the matching property.
            return DiagnosticInformations.Where(info => info.Description == description).Single();
        }
        /// <summary>
        /// Every diagnostic property follows one pattern: the getter returns the row's Value, and
        /// the setter writes it and raises PropertyChanged. The setter must raise the event because
        /// the row object itself does not notify.
        /// </summary>
        public string L1MaxVoltage
        {
            get 
            {
                return GetInfo("L1MaxVoltage").Value;
            }
            set
            {
                GetInfo("L1MaxVoltage").Value = value;
                OnPropertyChanged(() => L1MaxVoltage);
            }
        }
        public string L2MaxVoltage
        {
            get
            {
                return GetInfo("L2MaxVoltage").Value;
            }
            set
            {
                GetInfo("L2MaxVoltage").Value = value;
                OnPropertyChanged(() => L2MaxVoltage);
            }
        }
        public string L3MaxVoltage
        {
            get
            {
                return GetInfo("L3MaxVoltage").Value;
            }
            set
            {
                GetInfo("L3MaxVoltage").Value = value;
                OnPropertyChanged(() => L3MaxVoltage);
            }
        }
        public string MinOperatingTemp
        {
            get
            {
                return GetInfo("MinOperatingTemp").Value;
            }
            set
            {
                GetInfo("MinOperatingTemp").Value = value;
                OnPropertyChanged(() => MinOperatingTemp);
            }
        }
        public string MaxOperatingTemp
        {
            get
            {
                return GetInfo("MaxOperatingTemp").Value;
            }
            set
            {
                GetInfo("MaxOperatingTemp").Value = value;
                OnPropertyChanged(() => MaxOperatingTemp);
            }
        }
        public string MainsFailureCount
        {
            get
            {
                return GetInfo("MainsFailureCount").Value;
            }
            set
            {
                GetInfo("MainsFailureCount").Value = value;
                OnPropertyChanged(() => MainsFailureCount);
            }
        }
        public string L1TimeOperatingWithLoss
        {
            get
            {
                return GetInfo("L1TimeOperatingWithLoss").Value;
            }
            set
            {
                GetInfo("L1TimeOperatingWithLoss").Value = value;
                OnPropertyChanged(() => L1TimeOperatingWithLoss);
            }
        }
        public string L2TimeOperatingWithLoss
        {
            get
            {
                return GetInfo("L2TimeOperatingWithLoss").Value;
            }
            set
            {
                GetInfo("L2TimeOperatingWithLoss").Value = value;
                OnPropertyChanged(() => L2TimeOperatingWithLoss);
            }
        }
        public string L3TimeOperatingWithLoss
        {
            get
            {
                return GetInfo("L3TimeOperatingWithLoss").Value;
            }
            set
            {
                GetInfo("L3TimeOperatingWithLoss").Value = value;
                OnPropertyChanged(() => L3TimeOperatingWithLoss);
            }
        }
        public string TimeAbove50Deg
        {
            get
            {
                return GetInfo("TimeAbove50Deg").Value;
            }
            set
            {
                GetInfo("TimeAbove50Deg").Value = value;
                OnPropertyChanged(() => TimeAbove50Deg);
            }
        }
        public string TimeAbove60Deg
        {
            get
            {
                return GetInfo("TimeAbove60Deg").Value;
            }
            set
            {
                GetInfo("TimeAbove60Deg").Value = value;
                OnPropertyChanged(() => TimeAbove60Deg);
            }
        }
        public string TimeAbove70Deg
        {
            get
            {
                return GetInfo("TimeAbove70Deg").Value;
            }
            set
            {
                GetInfo("TimeAbove70Deg").Value = value;
                OnPropertyChanged(() => TimeAbove70Deg);
            }
        }
        public string TotalRunTime
        {
            get
            {
                return GetInfo("TotalRunTime").Value;
            }
            set
            {
                GetInfo("TotalRunTime").Value = value;
                OnPropertyChanged(() => TotalRunTime);
            }
        }
        public string CurrentRunTime
        {
            get
            {
                return GetInfo("CurrentRunTime").Value;
            }
            set
            {
                GetInfo("CurrentRunTime").Value = value;
                OnPropertyChanged(() => CurrentRunTime);
            }
        }
        public string LastRunTime
        {
            get
            {
                return GetInfo("LastRunTime").Value;
            }
            set
            {
                GetInfo("LastRunTime").Value = value;
                OnPropertyChanged(() => LastRunTime);
            }
        }
        public string ResetCount
        {
            get
            {
                return GetInfo("ResetCount").Value;
            }
            set
            {
                GetInfo("ResetCount").Value = value;
                OnPropertyChanged(() => ResetCount);
            }
        }
        public string StackOverflowCount
        {
            get
            {
                return GetInfo("StackOverflowCount").Value;
            }
            set
            {
                GetInfo("StackOverflowCount").Value = value;
                OnPropertyChanged(() => StackOverflowCount);
            }
        }
        public bool DatabaseUnit
        {
            get
            {
                return _databaseUnit;
            }
            set
            {
                SetProperty(ref _databaseUnit, value, () => DatabaseUnit);
            }
        }
        public ICommand ClearLog
        {
            get
            {
                // The command is built on first read and cached; later reads return the same
                // instance.
                return _clearLog ?? (_clearLog = new CommandBase(DoClearLog));
            }
            set
            {
                _clearLog = value;
            }
        }
        private void DoClearLog(object param)
        {
            // No controller means there is nothing to clear, so the rows are left as they are.
            if (_controller == null) return;
            // The calling thread is captured before the worker starts, so the callback can find
            // this thread's dispatcher. Inside the worker, Thread.CurrentThread would be the
            // worker itself.
            Thread uiThread = Thread.CurrentThread;

            // The controller call runs on a separate thread, so the calling thread is not held
            // while it works.
            new Thread(ThrClearLog).Start();
            void ThrClearLog()
            {
                _controller.ClearLogData(() =>
                {
                    // Dispatcher.FromThread returns null for a thread without a dispatcher, so
                    // this requires the command to be invoked on a UI thread. Invoke blocks the
                    // worker until Model2VM has finished on that thread.
                    Dispatcher.FromThread(uiThread).Invoke(Model2VM);
                });
            }
        }
        /// <summary>
        /// Copies the unit's log attributes into the displayed diagnostic properties.
        /// </summary>
        public void Model2VM()
        {
            // With no unit or no attributes, the method returns early and the rows keep their
            // previous text.
            if (Unit == null || Unit.PPAttributes == null) return;

            DatabaseUnit = Unit.DatabaseUnit;

            // A single integer converter serves every attribute. Its result is cast to
            // List<object>, and the first element is taken as the value.
            PPAttributeConverter ppAttConverter = PPAttributeConverter.GetIntConverter();
            List<PPAttribute> attr = this.Unit.PPAttributes;

            // Each lookup uses Single, so a missing or duplicated attribute name throws and stops
            // the remaining assignments, while properties already set keep their new text. The
            // voltage element is unboxed to int before " volts" is appended; this throws if the
            // element is not a boxed int.
            L1MaxVoltage = (int)((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogPhaseAMaxVoltage").Single()))[0] + " volts";
            L2MaxVoltage = (int)((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogPhaseBMaxVoltage").Single()))[0] + " volts";
            L3MaxVoltage = (int)((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogPhaseCMaxVoltage").Single()))[0] + " volts";
            // From here on the element is concatenated without an int cast, so its string form is
            // used as it is. For example, 25 becomes "25°C", and adding "" yields the bare number
            // as text.
            MinOperatingTemp = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogMinOperatingTemp").Single()))[0] + "°C";
            MaxOperatingTemp = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogMaxOperatingTemp").Single()))[0] + "°C";
            MainsFailureCount = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogMainsFailureCount").Single()))[0] + "";
            L1TimeOperatingWithLoss = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogOpTimeWithPhaseALoss").Single()))[0] + " s";
            L2TimeOperatingWithLoss = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogOpTimeWithPhaseBLoss").Single()))[0] + " s";
            L3TimeOperatingWithLoss = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogOpTimeWithPhaseCLoss").Single()))[0] + " s";
            TimeAbove50Deg = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogTimeAbove50Degrees").Single()))[0] + " s";
            TimeAbove60Deg = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogTimeAbove60Degrees").Single()))[0] + " s";
            TimeAbove70Deg = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogTimeAbove70Degrees").Single()))[0] + " s";
            
     
            // The run times skip the converter and read the attribute's ValuesAsInt, which
            // SecondsToPrettyTime then turns into text.
            PPAttribute totalRunTimeAtt = attr.Where(ppAtt => ppAtt.Name == "LogTotalRunTime").Single();
            TotalRunTime = SecondsToPrettyTime(totalRunTimeAtt.ValuesAsInt);

            PPAttribute currentRunTimeAtt = attr.Where(ppAtt => ppAtt.Name == "LogCurrentRunTime").Single();
            CurrentRunTime = SecondsToPrettyTime(currentRunTimeAtt.ValuesAsInt);

            PPAttribute lastRunTimeAtt = attr.Where(ppAtt => ppAtt.Name == "LogLastRunTime").Single();
            LastRunTime = SecondsToPrettyTime(lastRunTimeAtt.ValuesAsInt);

            ResetCount = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogResetCount").Single()))[0] + "";
            StackOverflowCount = ((List<object>)ppAttConverter.ConvertToUI(attr.Where(ppAtt => ppAtt.Name == "LogStackOverflowCount").Single()))[0] + "";
        }

        public ICommand UpdateLog
        {
            get
            {
                return _updateLog ?? (_updateLog = new CommandBase(DoUpdateLog));
            }
            set
            {
                _updateLog = value;
            }
        }
        private void DoUpdateLog(object obj)
        {
            if (_controller == null) return;
            // Same threading pattern as DoClearLog, but the controller is asked for fresh data
            // before the rows are refreshed.
            Thread uiThread = Thread.CurrentThread;

            new Thread(ThrUpdateLog).Start();
            void ThrUpdateLog()
            {
                _controller.UpdatePSyncData(() =>
                {
                    Dispatcher.FromThread(uiThread).Invoke(Model2VM);
                });
            };

        }
        public ICommand SaveLogToFile
        {
            get
            {
                return _saveLogToFile ?? (_saveLogToFile = new CommandBase(DoSaveLogToFile));
            }
            set
            {
                _saveLogToFile = value;
            }
        }
        private void DoSaveLogToFile(object obj)
        {
            // log.txt is only the suggested name. Nothing is written when the dialog is cancelled,
            // because ShowDialog then returns false or null instead of true.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "log.txt";
            if (saveFileDialog.ShowDialog() == true)
            {
                // This constructor overwrites any existing file at the chosen path.
                StreamWriter sw = new StreamWriter(saveFileDialog.FileName);
                try
                {
                    // Writes the already formatted strings currently shown, not a fresh read from
                    // the unit. All lines go out in one WriteLine, joined by newline characters.
                    sw.WriteLine(
                    "Phase L1 Maximum Voltage: " + L1MaxVoltage
                    + "\nPhase L2 Maximum Voltage: " + L2MaxVoltage
                    + "\nPhase L3 Maximum Voltage: " + L3MaxVoltage
                    + "\nMinimum Operating Temperature: " + MinOperatingTemp
                    + "\nMaximum Operating Temperature: " + MaxOperatingTemp
                    + "\nLine/Mains Failure Count: " + MainsFailureCount
                    + "\nTime Operating with Phase L1 Loss: " + L1TimeOperatingWithLoss
                    + "\nTime Operating with Phase L2 Loss: " + L2TimeOperatingWithLoss
                    + "\nTime Operating with Phase L3 Loss: " + L3TimeOperatingWithLoss
                    + "\nTime Operating Above 50 °C: " + TimeAbove50Deg
                    + "\nTime Operating Above 60 °C: " + TimeAbove60Deg
                    + "\nTime Operating Above 70 °C: " + TimeAbove70Deg
                    + "\nTotal Run Time: " + TotalRunTime
                    + "\nCurrent Run Time: " + CurrentRunTime
                    + "\nLast Run Time: " + LastRunTime
                    + "\nReset Count: " + ResetCount
                    + "\nStack Overflow Count: " + StackOverflowCount
                    );
                    sw.Flush();
                    sw.Close();
                }
                finally
                {
                    // The finally block releases the file handle even if writing throws.
                    if (sw != null)
                        sw.Dispose();
                }
            }
        }

        /// <summary>
        /// Takes an integer number of seconds, and returns a string showing the time in 
        /// weeks, days, hours, minutes and seconds.
        /// </summary>
        /// <param name="totalSeconds"></param>
        /// <returns></returns>
        private static string SecondsToPrettyTime(int totalSeconds)
        {
            // Each part is the remainder below the next larger unit, divided by its own size.
            // Example: 90061 gives 1 second, 1 minute, 1 hour, 1 day and 0 weeks.
            int seconds = totalSeconds % 60;
            int minutes = (totalSeconds % 3600) / 60;
            int hours = (totalSeconds % 86400) / 3600;
            int days = (totalSeconds % 604800) / 86400;
            int weeks = (totalSeconds / 604800);

            StringBuilder str = new StringBuilder();
            // count records how many parts have been written so far. It drives both the comma
            // separators and the three-part limit below.
            int count = 0;
            if (weeks > 0)
            {
                str.Append(weeks + " weeks");
                count++;

            }
            // Once a larger unit has been written, days and hours are always shown, even when
            // zero. For example, 604800 gives "1 weeks, 0 days, 0 hours".
            if (days > 0 || count > 0)
            {
                if (count > 0)
                {
                    str.Append(", ");
                }
                str.Append(days + " days");
                count++;
            }

            if (hours > 0 || count > 0)
            {
                if (count > 0)
                {
                    str.Append(", ");
                }
                str.Append(hours + " hours");
                count++;
            }
            // At most three parts are output, so minutes appear only when fewer than three larger
            // parts were written. Example: 90061 gives "1 days, 1 hours, 1 minutes" and the
            // seconds are dropped.
            if (count < 3)
            {
                if (minutes > 0 || count > 0)
                {
                    if (count > 0)
                    {
                        str.Append(", ");
                    }
                    str.Append(minutes + " minutes");
                    count++;
                }
            }

            // Seconds appear only when fewer than three parts precede them. Example: 125 gives "2
            // minutes, 5 seconds", and 45 gives "45 seconds".
            if (count < 3)
            {
                if (seconds > 0 || count > 0)
                {
                    if (count > 0)
                    {
                        str.Append(", ");
                    }
                    str.Append(seconds + " seconds");
                }
            }

            // An input of 0 or any negative total leaves every part at zero or below, so nothing
            // is appended and an empty string is returned.
            return str.ToString();
        }
    }
}
