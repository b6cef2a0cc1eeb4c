/*
 * Saves a unit's parameters to an XML template file and loads such a file back into the unit.
 * Saving writes header elements, a CRC placeholder, then the unit-level values and every parameter
 * in _ppNames. Numbers go out as decimal, except names in _knownStringPp. The placeholder is then
 * replaced by a CRC over the values written after it. Loading checks the root element, recomputes
 * that CRC from the elements after CRC, and requires a unit type containing "DIMAR" and a firmware
 * version. It then writes each element that matches a unit parameter back as hex and calls the
 * refresh delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using CBusLogicModel;
using CBusLogicModel.Units;
using SharpLogger;
using System.Xml;
using System.Security;


namespace MellaVik
{
    /// <summary>
    /// Interaction logic for TemplateDialog.xaml
    /// </summary>
    public partial class TemplateDialog
    {
        /// <summary>
        /// Unit whose parameters are read when saving and overwritten in memory when loading.
        /// </summary>
        private readonly CBusBaseModel _unit;
        /// <summary>
        /// Called after a successful load so the owner can reload its display; exceptions from it
        /// are logged and do not fail the load.
        /// </summary>
        private readonly RefreshDialogDelegate _refreshDelegate;
        /// <summary>
        /// Parameters written on save, in this order; the order fixes both the element order in the
        /// file and the order of the CRC input. Save aborts if the unit lacks any of them.
        /// </summary>
        private readonly string[] _ppNames = {"Burden", "LocalToggleEnable", "NetworkPriority", "ClockGenEnable", "LearnMode", "LearnAnyApplication", "CBusLossFadeTime", "ChannelEnableGroup", "DMXEnableGroup", "DMXEnableMask1Level", "DMXEnableMask2Level", "DMXEnableMask3Level", "DMXEnableMask4Level", "DMXModeEnabled", "ErrorUpdateInterval", "HalogenCleanActionSelector", "HalogenCleanDuration", "HalogenCleanTriggerGroup", "HalogenFadeOn", "DimmingCurveAX", "DimmingCurveBX", "DimmingCurveAY", "DimmingCurveBY", "NominalLineVoltage", "ChannelMaskCurrent", "ChannelMask1", "ChannelMask2", "ChannelMask3", "ChannelMask4", "DMXChannelMaskCurrent", "DMXChannelMask1", "DMXChannelMask2", "DMXChannelMask3", "DMXChannelMask4", "DimmingCurve", "Channel1Name", "Channel2Name", "Channel3Name", "Channel4Name", "Channel5Name", "Channel6Name", "Channel7Name", "Channel8Name", "Channel9Name", "Channel10Name", "Channel11Name", "Channel12Name", "Logic1Name", "Logic2Name", "Logic3Name", "Logic4Name",  "TurnOnThreshold",  "DMXChannelMapping", "DMXDisableOperation", "DMXOffFadeTime", "DMXOnFadeTime", "DMXFadeTime", "DMXDisableRampRate", "FanKickstartTime", "GlobalFadeTime", "HalogenCleanChannelMask", "ChannelMaxLevelA", "ChannelMaxLevelB", "GroupAddress", "ChannelOutputGroups", "SceneRecoveryLevels", "SceneCBusLoss", "SceneDryContact1", "SceneDryContact2", "SceneDryContact3", "SceneLoadShed", "MaxDimmingLevel", "MinDimmingLevel", "LevelStoreEnable", "SceneRecoveryDelays", "LogicGA13Associations", "LogicGA14Associations", "LogicGA15Associations", "LogicGA16Associations", "LogicFunction", "LightLevel", "LogicLevelStoreEnable", "SceneUsed", "SceneHasName", "SceneNormal", "SceneUsesRampRate", "SceneCanFadeOff", "SceneCanTweak", "Scene001Data", "Scene002Data", "Scene003Data", "Scene004Data", "Scene005Data", "Scene006Data", "Scene007Data", "Scene008Data", "Scene009Data", "Scene010Data", "Scene011Data", "Scene012Data", "Scene013Data", "Scene014Data", "Scene015Data", "Scene016Data", "Scene017Data", "Scene018Data", "Scene019Data", "Scene020Data", "Scene021Data", "Scene022Data", "Scene023Data", "Scene024Data", "Scene025Data", "Scene026Data", "Scene027Data", "Scene028Data", "Scene029Data", "Scene030Data", "Scene031Data", "Scene032Data", "Scene033Data", "Scene034Data", "Scene035Data", "Scene036Data", "Scene037Data", "Scene038Data", "Scene039Data", "Scene040Data", "Scene041Data", "Scene042Data", "Scene043Data", "Scene044Data", "Scene045Data", "Scene046Data", "Scene047Data", "Scene048Data", "Scene049Data", "Scene050Data", "Scene051Data", "Scene052Data", "Scene053Data", "Scene054Data", "Scene055Data", "Scene056Data", "Scene057Data", "Scene058Data", "Scene059Data", "Scene060Data", "Scene061Data", "Scene062Data", "Scene063Data", "Scene064Data", "Scene065Data", "Scene066Data", "Scene067Data", "Scene068Data", "Scene069Data", "Scene070Data", "Scene071Data", "Scene072Data", "Scene073Data", "Scene074Data", "Scene075Data", "Scene076Data", "Scene077Data", "Scene078Data", "Scene079Data", "Scene080Data", "Scene081Data", "Scene082Data", "Scene083Data", "Scene084Data", "Scene085Data", "Scene086Data", "Scene087Data", "Scene088Data", "Scene089Data", "Scene090Data", "Scene091Data", "Scene092Data", "Scene093Data", "Scene094Data", "Scene095Data", "Scene096Data", "Scene097Data", "Scene098Data", "Scene099Data", "Scene100Data", "Scene101Data", "Scene102Data", "Scene103Data", "Scene104Data", "Scene105Data", "Scene106Data", "Scene107Data", "Scene108Data", "Scene109Data", "Scene110Data", "Scene111Data", "Scene112Data", "Scene113Data", "Scene114Data", "Scene115Data", "Scene116Data", "Scene117Data", "Scene118Data", "Scene119Data", "Scene120Data", "Scene121Data", "Scene122Data", "Scene123Data", "Scene124Data", "Scene125Data", "Scene126Data", "Scene127Data", "Scene128Data", "Scene001Name", "Scene002Name", "Scene003Name", "Scene004Name", "Scene005Name", "Scene006Name", "Scene007Name", "Scene008Name", "Scene009Name", "Scene010Name", "Scene011Name", "Scene012Name", "Scene013Name", "Scene014Name", "Scene015Name", "Scene016Name", "Scene017Name", "Scene018Name", "Scene019Name", "Scene020Name", "Scene021Name", "Scene022Name", "Scene023Name", "Scene024Name", "Scene025Name", "Scene026Name", "Scene027Name", "Scene028Name", "Scene029Name", "Scene030Name", "Scene031Name", "Scene032Name", "Scene033Name", "Scene034Name", "Scene035Name", "Scene036Name", "Scene037Name", "Scene038Name", "Scene039Name", "Scene040Name", "Scene041Name", "Scene042Name", "Scene043Name", "Scene044Name", "Scene045Name", "Scene046Name", "Scene047Name", "Scene048Name", "Scene049Name", "Scene050Name", "Scene051Name", "Scene052Name", "Scene053Name", "Scene054Name", "Scene055Name", "Scene056Name", "Scene057Name", "Scene058Name", "Scene059Name", "Scene060Name", "Scene061Name", "Scene062Name", "Scene063Name", "Scene064Name", "Scene065Name", "Scene066Name", "Scene067Name", "Scene068Name", "Scene069Name", "Scene070Name", "Scene071Name", "Scene072Name", "Scene073Name", "Scene074Name", "Scene075Name", "Scene076Name", "Scene077Name", "Scene078Name", "Scene079Name", "Scene080Name", "Scene081Name", "Scene082Name", "Scene083Name", "Scene084Name", "Scene085Name", "Scene086Name", "Scene087Name", "Scene088Name", "Scene089Name", "Scene090Name", "Scene091Name", "Scene092Name", "Scene093Name", "Scene094Name", "Scene095Name", "Scene096Name", "Scene097Name", "Scene098Name", "Scene099Name", "Scene100Name", "Scene101Name", "Scene102Name", "Scene103Name", "Scene104Name", "Scene105Name", "Scene106Name", "Scene107Name", "Scene108Name", "Scene109Name", "Scene110Name", "Scene111Name", "Scene112Name", "Scene113Name", "Scene114Name", "Scene115Name", "Scene116Name", "Scene117Name", "Scene118Name", "Scene119Name", "Scene120Name", "Scene121Name", "Scene122Name", "Scene123Name", "Scene124Name", "Scene125Name", "Scene126Name", "Scene127Name", "Scene128Name",  "ErrorMode", "ErrorRefreshTime", "EnableErrorGroup", "TriggerErrorGroup", "TriggerErrorAcSel", "TriggerErrorClearAcSel", "ErrorReportDeviceID" };
        /// <summary>
        /// Names whose values are text and must never be converted between hex and decimal.
        /// UnitName and Project are listed although absent from _ppNames, so a UnitName element, or
        /// any Project element, in a loaded file keeps its text unchanged.
        /// </summary>
        private readonly string[] _knownStringPp = {"Project", "UnitName", "Channel1Name", "Channel2Name", "Channel3Name", "Channel4Name", "Channel5Name", "Channel6Name", "Channel7Name", "Channel8Name", "Channel9Name", "Channel10Name", "Channel11Name", "Channel12Name", "Logic1Name", "Logic2Name", "Logic3Name", "Logic4Name", "Scene001Name", "Scene002Name", "Scene003Name", "Scene004Name", "Scene005Name", "Scene006Name", "Scene007Name", "Scene008Name", "Scene009Name", "Scene010Name", "Scene011Name", "Scene012Name", "Scene013Name", "Scene014Name", "Scene015Name", "Scene016Name", "Scene017Name", "Scene018Name", "Scene019Name", "Scene020Name", "Scene021Name", "Scene022Name", "Scene023Name", "Scene024Name", "Scene025Name", "Scene026Name", "Scene027Name", "Scene028Name", "Scene029Name", "Scene030Name", "Scene031Name", "Scene032Name", "Scene033Name", "Scene034Name", "Scene035Name", "Scene036Name", "Scene037Name", "Scene038Name", "Scene039Name", "Scene040Name", "Scene041Name", "Scene042Name", "Scene043Name", "Scene044Name", "Scene045Name", "Scene046Name", "Scene047Name", "Scene048Name", "Scene049Name", "Scene050Name", "Scene051Name", "Scene052Name", "Scene053Name", "Scene054Name", "Scene055Name", "Scene056Name", "Scene057Name", "Scene058Name", "Scene059Name", "Scene060Name", "Scene061Name", "Scene062Name", "Scene063Name", "Scene064Name", "Scene065Name", "Scene066Name", "Scene067Name", "Scene068Name", "Scene069Name", "Scene070Name", "Scene071Name", "Scene072Name", "Scene073Name", "Scene074Name", "Scene075Name", "Scene076Name", "Scene077Name", "Scene078Name", "Scene079Name", "Scene080Name", "Scene081Name", "Scene082Name", "Scene083Name", "Scene084Name", "Scene085Name", "Scene086Name", "Scene087Name", "Scene088Name", "Scene089Name", "Scene090Name", "Scene091Name", "Scene092Name", "Scene093Name", "Scene094Name", "Scene095Name", "Scene096Name", "Scene097Name", "Scene098Name", "Scene099Name", "Scene100Name", "Scene101Name", "Scene102Name", "Scene103Name", "Scene104Name", "Scene105Name", "Scene106Name", "Scene107Name", "Scene108Name", "Scene109Name", "Scene110Name", "Scene111Name", "Scene112Name", "Scene113Name", "Scene114Name", "Scene115Name", "Scene116Name", "Scene117Name", "Scene118Name", "Scene119Name", "Scene120Name", "Scene121Name", "Scene122Name", "Scene123Name", "Scene124Name", "Scene125Name", "Scene126Name", "Scene127Name", "Scene128Name"};
        public TemplateDialog(CBusBaseModel unit, RefreshDialogDelegate refreshDelegate)
        {
            _unit = unit;
            _refreshDelegate = refreshDelegate;
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            // The suggested file name starts with the unit type and an underscore; the user
            // supplies the rest.
            SaveFileDialog dlg = new SaveFileDialog {Filter = "Template Files (*.xml)|*.xml", FileName = _unit.UnitType + "_"};

            bool? dialogResult = dlg.ShowDialog();
            // A null or false result means the user cancelled, so nothing is written.
            if (dialogResult == null || (!dialogResult.Value))
            {
                return;
            }
            try
            {
                var lineList = new List<string>();
                var valuesList = new List<string>();
                lineList.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                lineList.Add("<UnitTemplate>");
                lineList.Add(string.Format("<Description>{0}</Description>", SecurityElement.Escape(_unit.Description)));
                lineList.Add(string.Format("<UnitType>{0}</UnitType>", _unit.UnitType));
                lineList.Add(string.Format("<FirmwareVersion>{0}</FirmwareVersion>", _unit.FirmwareVersion));
                // Placeholder line; it is swapped for the real CRC once every value after it is
                // known.
                lineList.Add("<CRC>CRC</CRC>");
                // If the unit has no Application parameter, dereferencing atr throws, and the
                // outer catch reports the save as failed.
                var atr = _unit.GetPPAttribute("Application");
                var value = atr.Value;
                value = changeHexValueToDecimal(value);
                lineList.Add(string.Format("<Application>{0}</Application>", value));
                // valuesList collects, in order and unescaped, the value of every element written
                // after the CRC placeholder. On load, InnerText undoes the XML escaping, so both
                // sides feed the CRC identical strings.
                valuesList.Add(value);
                // FirmwareVersion and UnitType appear twice. Only these copies after CRC are
                // covered by it, while load reads type and version from the copies before CRC.
                lineList.Add(string.Format("<FirmwareVersion>{0}</FirmwareVersion>", _unit.FirmwareVersion));
                valuesList.Add(_unit.FirmwareVersion);
                lineList.Add(string.Format("<UnitName>{0}</UnitName>", SecurityElement.Escape(_unit.UnitName)));
                valuesList.Add(_unit.UnitName);
                lineList.Add(string.Format("<UnitType>{0}</UnitType>", _unit.UnitType));
                valuesList.Add(_unit.UnitType);
                
                foreach (string ppName in _ppNames)
                {
                    var attribute = _unit.GetPPAttribute(ppName);
                    if (attribute == null)
                    {
                        // A missing parameter ends the save before any file is opened, so no
                        // partial template is written.
                        MessageBox.Show("Save Template Failed. Error: Can't find parameter " + ppName);
                        return;
                    }
                    value = attribute.Value;
                    // Numeric values go out as decimal; for example, "0x1f 0x02" is written as "31
                    // 2".
                    if (Array.IndexOf(_knownStringPp, ppName) < 0) // Change hex value to decimal value
                    {
                        value = changeHexValueToDecimal(value);
                    }
                    // The element name comes from attribute.Name, and load matches elements back
                    // to parameters by that same name.
                    lineList.Add(string.Format("<{0}>{1}</{0}>", attribute.Name, SecurityElement.Escape(value)));
                    valuesList.Add(value);
                }
                lineList.Add("</UnitTemplate>");
                var crc  = PPHelper.CalcTemplateCrc(valuesList.ToArray());
                var crcs = string.Format("<CRC>{0}</CRC>", crc);
                // The placeholder is found by exact string match, so it must stay unique among the
                // lines.
                lineList[lineList.IndexOf("<CRC>CRC</CRC>")] = crcs;

                // An existing file at this path is overwritten, one list entry per line.
                var writer = new StreamWriter(dlg.FileName);
                foreach (var s in lineList)
                {
                    writer.WriteLine(s);
                }
                writer.Close();

                MessageBox.Show("Template saved to:" + dlg.FileName, "Information - 32091", 
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                // Also catches conversion errors, such as a FormatException from a token like
                // "0xZZ".
                Log.LogException(ex);
                MessageBox.Show("Save Template Failed. Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Splits on single spaces and converts only tokens starting with "0x"; Convert.ToInt32
        /// with base 16 accepts that prefix. For example, "0x0a 0xff" becomes "10 255". Empty
        /// tokens from doubled spaces are skipped, and other tokens are dropped, so "5 0x10"
        /// becomes "16". If no token converts, as with "abc", the input is returned unchanged.
        /// Eight hex digits are read as two's complement ("0xffffffff" gives "-1"), and more digits
        /// throw OverflowException.
        /// </summary>
        private string changeHexValueToDecimal(string hexValue)
        {
            if (string.IsNullOrEmpty(hexValue))
            {
                return hexValue;
            }
            string result = string.Empty;
            var tokens = hexValue.Split(Convert.ToChar(" "));
            foreach (var token in tokens)
            {
                if (!string.IsNullOrEmpty(token) && token.IndexOf("0x", StringComparison.Ordinal) == 0)
                {
                    int number = Convert.ToInt32(token, 16);
                    if (string.IsNullOrEmpty(result))
                    {
                        result = Convert.ToString(number);
                    }
                    else
                    {
                        result = result + " " + Convert.ToString(number);
                    }
                }
            }
            if (string.IsNullOrEmpty(result))
            {
                result = hexValue;
            }
            return result;
        }

        /// <summary>
        /// Inverse of changeHexValueToDecimal. Tokens without "0x" are parsed as base-10 ints and
        /// written as lowercase hex with a "0x" prefix and no padding, so "10 255" becomes "0xa
        /// 0xff". Negative ints come out as two's complement, so "-1" gives "0xffffffff". Tokens
        /// already containing "0x" are dropped, and if none remain the input is returned as is. A
        /// non-numeric token throws FormatException.
        /// </summary>
        private string changeDecimalValueToHex(string decimalValue)
        {
            if (string.IsNullOrEmpty(decimalValue))
            {
                return decimalValue;
            }
            string result = string.Empty;
            var tokens = decimalValue.Split(Convert.ToChar(" "));
            foreach (var token in tokens)
            {
                if (!string.IsNullOrEmpty(token) && token.IndexOf("0x", StringComparison.Ordinal) < 0)
                {
                    int number = Convert.ToInt32(token, 10);
                    if (string.IsNullOrEmpty(result))
                    {
                        result = string.Format("0x{0:x}", number);
                    }
                    else
                    {
                        result = result + " " + string.Format("0x{0:x}", number);
                    }
                }
            }
            if (string.IsNullOrEmpty(result))
            {
                result = decimalValue;
            }
            return result;
        }

        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog {Filter = "Template Files (*.xml)|*.xml"};

            bool? dialogResult = dlg.ShowDialog();
            if (dialogResult == null || (!dialogResult.Value))
            {
                return;
            }
            try
            {
                var doc = new XmlDocument();
                // With no resolver, loading fetches no external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(dlg.FileName);
                // The root element must be UnitTemplate; any other file is rejected before its
                // contents are read.
                if (doc.DocumentElement == null || !doc.DocumentElement.Name.Equals("UnitTemplate"))
                {
                    MessageBox.Show("Can not find UnitTemplate in the file: " + dlg.FileName + "please try again with a different file",
                                      "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                var nodes = doc.DocumentElement.ChildNodes;
                var type = string.Empty;
                var version = string.Empty;
                int savedCrc = -1;
                var valuesList = new List<string>();
                var getCrc = false;
                // A single pass splits the children at the first CRC element. Before it, only
                // UnitType and FirmwareVersion are captured, and a later duplicate overwrites an
                // earlier one. After it, every node's InnerText, header copies included, goes into
                // the CRC input in file order.
                foreach (XmlNode node in nodes)
                {
                    if (getCrc)
                    {
                        valuesList.Add(node.InnerText);
                    }
                    else if (node.Name.Equals("CRC"))
                    {
                        getCrc = true;
                        // A non-numeric CRC text throws here and is reported by the outer catch.
                        // Without any CRC element, savedCrc stays -1 and valuesList stays empty.
                        savedCrc = Convert.ToInt32(node.InnerXml);
                    }
                    else
                    {
                        if (node.Name.Equals("UnitType"))
                        {
                            type = node.InnerXml;
                        }
                        if (node.Name.Equals("FirmwareVersion"))
                        {
                            version = node.InnerXml;
                        }
                    }
                }
                // The match is ordinal and case-sensitive. An empty type also fails here, so a
                // missing UnitType gives the compatibility message, not the corruption one.
                if (type.IndexOf("DIMAR", StringComparison.Ordinal) < 0)
                {
                    MessageBox.Show("The Template is not compatible with the selected unit. (error 32095)\n please try again with a different file", 
                                    "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                int crc;
                try
                {
                    // Any exception from the CRC calculation is treated as a corrupted file, not
                    // as a load failure.
                    crc = PPHelper.CalcTemplateCrc(valuesList.ToArray());
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                    MessageBox.Show("The Template has been corrupted. (error 32095)\n please try again with a different file", 
                                    "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (savedCrc != crc)
                {
                    MessageBox.Show("The Template has been corrupted. (error 32095)\n please try again with a different file", 
                                    "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // Type already contains "DIMAR" at this point, so only a missing or empty
                // FirmwareVersion before the CRC element reaches this branch.
                if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(version))
                {
                    MessageBox.Show("The Template has been corrupted. (error 32095)\n please try again with a different file",
                                    "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
               
                // Second pass over all children, including Description, UnitType, FirmwareVersion
                // and CRC before the CRC split. Any element whose name matches a unit parameter is
                // applied; all others are ignored.
                foreach (XmlNode node in nodes)
                {
                    // The static initialise flag is raised around each parameter write and lowered
                    // after it.
                    PPAttribute.bInitialiseMode = true;
                    var attr = _unit.GetPPAttribute(node.Name);
                    if (attr != null)
                    {
                        string value = node.InnerText;
                        // Text parameters keep their content; all others are turned back into hex,
                        // e.g. "31 2" becomes "0x1f 0x2".
                        if (Array.IndexOf(_knownStringPp, node.Name) < 0) // Change decimal value to hex value
                        {
                            value = changeDecimalValueToHex(value);
                        }
                        // The comparison is exact, so a stored "0x0A" differs from the reconverted
                        // "0xa" and is rewritten. Only differing values are assigned and flagged
                        // as changed.
                        if (!attr.Value.Equals(value))
                        {
                            attr.Value = value;
                            attr.HasBeenChanged = true;
                        }
                    }
                    PPAttribute.bInitialiseMode = false;

                }

                try
                {
                   // A failing refresh does not undo the applied values; it is logged at debug
                   // level and the success message is still shown.
                   _refreshDelegate.Invoke();
                }
                catch (Exception ex)
                {
                    Log.Debug("refresh delegate from Template dialog excepiton: " + ex.Message);
                }
                // At this point parameters are changed only on the in-memory unit.
                MessageBox.Show("Template loaded successfully.\n To permenantly save to the unit use the unit dialog apply or ok button",
                                    "Information - 32093", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                // Catches errors from reading or parsing the file, reading the CRC element, or
                // converting a value. Values applied before the error stay applied.
                Log.LogException(ex);
                MessageBox.Show("Template failed to load. \r\n" + ex.Message + "\nPlease try again.", 
                                "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
