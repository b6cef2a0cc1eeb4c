// Part of the host stand-in (see Program.cs): opens the eDLT unit screen (eDLT FrmBaseUnit) for a unit of a project
// in a window, answering the unit network's add/edit/label requests the way the host does; OK saves the unit.
using System;
using System.Drawing;
using System.Windows.Forms;
using CBusLogicModel;
using CBusLogicModel.Logic;
using CBusLogicModel.Units.EDLT;
using eDLT;

namespace Host
{
    public static partial class Program
    {
        [Command("edlt", "PROJECT NETWORK UNIT [--db]: opens the eDLT unit screen for the unit (from the network, or the " +
            "database with --db); OK saves the unit to the database and the network")]
        private static int Edlt(string[] args)
        {
            if (!Need(args, 3, "edlt"))
                return 1;
            EDLTUnit unit;
            Form form = CreateEdltWindow(Host, args[0], args[1], args[2], Array.IndexOf(args, "--db") >= 0, out unit);
            if (form == null)
                return 1;
            Application.Run(form);
            return form.DialogResult == DialogResult.OK ? 0 : 2;
        }

        /// <summary>
        /// Loads the eDLT unit, subscribes its network's requests to <paramref name="host"/> and returns the window
        /// with the unit screen and OK (saves the unit) / Cancel; null when the unit cannot be loaded.
        /// </summary>
        public static Form CreateEdltWindow(HostObject host, string project, string networkAddress, string unitAddress, bool databaseUnit, out EDLTUnit unit)
        {
            var network = CBusNetworkGlobalManager.GetNetwork(project, networkAddress) as CBusNetwork;
            string caption = "eDLT unit " + unitAddress + " of //" + project + "/" + networkAddress;
            unit = network == null ? null : new EDLTUnit(project, networkAddress, unitAddress, string.Empty, databaseUnit, network, caption);
            if (unit == null || !unit.LoadUnit())
            {
                Console.Error.WriteLine("Could not load the eDLT unit " + unitAddress + " of //" + project + "/" + networkAddress);
                return null;
            }

            network.addApplicationEvent += (string app, out string added) => host.AddCBusApplicationWithGUI(0, project, networkAddress, out added);
            network.editApplicationEvent += app => host.EditCBusApplicationWithGUI(0, project, networkAddress, app);
            network.addGroupEvent += (string app, string group, out string added) => host.AddCBusGroupWithGUI(0, project, networkAddress, app, out added);
            network.editGroupEvent += (app, group) => host.EditCBusGroupWithGUI(0, project, networkAddress, app, group);
            network.addLevelEvent += (string app, string group, string level, out string added) => host.AddCBusLeveLWithGUI(0, project, networkAddress, app, group, out added);
            network.editLevelEvent += (app, group, level) => host.EditCBusLevelWithGUI(0, project, networkAddress, app, group, level);
            network.dynamicLabelDialogHiddenRequest += (app, group, level, flavour, language) =>
                host.Out.WriteLine("Dynamic label of //" + project + "/" + networkAddress + "/" + app + "/" + group + " variant " + flavour + " prepared");
            network.showHelp += contextId => host.Out.WriteLine("Help: topic " + contextId);

            EDLTUnit loaded = unit;
            var form = new Form { Text = caption, ClientSize = new Size(960, 680), StartPosition = FormStartPosition.CenterScreen };
            var screen = new FrmBaseUnit(unit) { Dock = DockStyle.Fill, Name = "frmBaseUnit" };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", Name = "btnOk" };
            ok.Click += (s, e) =>
            {
                bool saved = loaded.SaveUnit(true, true, false, false, null);
                loaded.SaveDlt(false);
                host.RefreshUnitsList(project, networkAddress, unitAddress, databaseUnit, saved, saved);
                if (!saved)
                    return;
                form.DialogResult = DialogResult.OK;
                form.Close();
            };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            form.Controls.Add(screen);
            form.Controls.Add(buttons);
            form.CancelButton = cancel;
            return form;
        }
    }
}
