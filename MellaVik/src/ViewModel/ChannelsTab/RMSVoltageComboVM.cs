/*
 * Supplies RMS voltage choices in steps of 5 V from 50 up to a ceiling, with a one-entry map that
 * labels the ceiling "LINE". RefreshData(int) rebuilds both for a new ceiling and carries the
 * current selection across.
 */
using System.Collections.Generic;
using System.Linq;
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class RMSVoltageComboVM:PrimiBasicComboVM<int>
    {
        private readonly PelreNexConf DimarConf;
        private readonly RMSVoltageList _voltageList;
        private readonly RMSVoltageMap _voltageMap;

        public RMSVoltageComboVM(PelreNexConf conf)
        {
            DimarConf = conf;
            _voltageList = new RMSVoltageList();
            _voltageMap = new RMSVoltageMap();

            InitialiseList(_voltageList.List, _voltageMap.Map);
            Initialize();
        }

        public sealed override void Initialize()
        {
            // Starts on the configured default line voltage.
            Select(DimarConf.DefaultNormalRMSLineVoltage());
        }

        /// <summary>
        /// Moves both helpers to the new ceiling, rebinds the base data source and name map, then
        /// rebuilds the list while keeping the selection.
        /// </summary>
        public void RefreshData(int maxLine)
        {
            _voltageList.MaxLine = maxLine;
            _voltageMap.LineVolt = maxLine;

            _dataSource = _voltageList.List;
            ItemNameMAP = _voltageMap.Map;

            RefreshData();
        }

        public void RefreshData()
        {
            if (ItemSelected==null)
            {
                RefreshDataList();
            }
            else
            {
                // Get properties from existing data which has to be done before they are refyre
                var selectedRMS = ItemSelected.Item;
                var isSelectedLastData = selectedRMS >= DataList.Max(p => p.Item);

                // Generates entirely new cllection
                RefreshDataList();

                // IF selected before was last index on previous list remain selected at the new last index, otherwise the item selected
                // would no longer exist in the new list!
                if (isSelectedLastData)
                {
                    ItemSelected = DataList.Last();
                }
                else
                {
                    // Single throws if the old value is missing from the new list; ChannelsTabVM
                    // moves such selections to the last entry before calling this.
                    ItemSelected = DataList.Where(item => item.Item == selectedRMS).Single();
                }
            }
        }
    }

    /// <summary>
    /// The list holds the multiples of 5 from 50 through MaxLine; MaxLine 230 gives 50, 55, ...,
    /// 230, which is 37 values. A MaxLine below 49 makes the Range count negative and throws.
    /// </summary>
    public class RMSVoltageList
    {
        public IEnumerable<int> List { get; set; }
        private int _maxLine = 0;
        public int MaxLine
        {
            get { return _maxLine; }
            set
            {
                if (value==_maxLine) return;

                _maxLine = value;
                RefreshData();
            }
        }

        public RMSVoltageList()
        {
            MaxLine = 250;
        }

        private void RefreshData()
        {
            // The same List<int> instance is cleared and refilled, so existing references to List
            // see the new values.
            List = List??new List<int>();
            (List as List<int>)?.Clear();
            (List as List<int>)?.AddRange(Enumerable.Range(50,MaxLine-50+1).Where(i=>i%5==0));
        }
    }

    /// <summary>
    /// Map always holds exactly one entry: the current line voltage, labelled "LINE".
    /// </summary>
    public class RMSVoltageMap
    {
        public Dictionary<int, string> Map { get; set; }
        private int _lineVolt = 0;
        public int LineVolt
        {
            get { return _lineVolt; }
            set
            {
                if (_lineVolt==value) return;

                _lineVolt = value;
                RefreshData();
            }
        }

        public RMSVoltageMap()
        {
            LineVolt = 250;
        }

        private void RefreshData()
        {
            Map = Map??new Dictionary<int, string>();
            Map.Clear();
            Map[LineVolt] = "LINE";
        }
    }


}
