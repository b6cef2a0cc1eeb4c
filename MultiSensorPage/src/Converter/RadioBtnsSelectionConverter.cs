/*
 * Drives a radio button's checked state from a multi-binding and, when the button is checked,
 * writes its caption into the scenario's Results. The binding values arrive as the checked flag,
 * the scenario and the light-level-harvesting flag, and any unset value gives false. ConvertBack
 * returns the flag together with the scenario remembered by the last Convert, so Convert must have
 * run first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MultiSensorPage.ViewModel;

namespace MultiSensorPage.Converter
{
    public class RadioBtnsSelectionConverter : IMultiValueConverter
    {
        public Scenario CtrlScenario { get; set; }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] is tested through its text, which for DependencyProperty.UnsetValue reads
            // as shown.
            if ("{DependencyProperty.UnsetValue}".Equals(values[0].ToString()) || values[1] == DependencyProperty.UnsetValue || values[2] == DependencyProperty.UnsetValue)
            {
                return false;
            }
            
            bool check = (bool)values[0];
            bool llhOn = (bool)values[2];
            Scenario scenario = values[1] as Scenario;
            CtrlScenario = scenario;

            if (check)
            {
                var r = scenario.FindName((string)parameter);
                var rtb = r as RadioButton;
                if (rtb != null && rtb.Content != null)
                {
                    String res = rtb.Content.ToString();
                    // The suffix ends up exactly once or not at all: with harvesting on,
                    // "Occupancy" becomes "Occupancy and Light Level Harvesting" and a caption
                    // that already has the suffix is kept; with harvesting off the suffix is cut.
                    if (llhOn)
                    {
                        if (!res.EndsWith(" and Light Level Harvesting"))
                        {
                            res = res + " and Light Level Harvesting";
                        }
                    }
                    else
                    {
                        if (res.EndsWith(" and Light Level Harvesting"))
                        {
                            res = res.Substring(0, res.Length - " and Light Level Harvesting".Length);
                        }
                    }
                    
                    CtrlScenario.Results = res;    
                }
            }
            return check;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            bool b = (bool)value;
            return new Object[]{ b, CtrlScenario };
        }

        
        #endregion

    }
}
