// Stand-in for the label editor window (LabelEditor.LabelsMain): edits the text of one dynamic label (variant
// index) of a group, or of a level of that group when an action selector is given, on the network model.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;

namespace LabelEditor
{
    public class LabelsMain : Form
    {
        private readonly CBusNetwork _network;
        private readonly TextBox _text = new TextBox { Name = "tbLabel", Left = 12, Top = 36, Width = 300 };
        private readonly Label _title = new Label { Left = 12, Top = 12, Width = 300 };
        private System.ComponentModel.BindingList<TagDLT> _tags;
        private int _variant;
        private CBusGroup _group;
        private CBusLevel _level;

        public LabelsMain(CBusNetwork network, bool unused)
        {
            _network = network;
            Text = "Label editor";
            ClientSize = new Size(324, 110);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Name = "btnOk", Text = "OK", Left = 156, Top = 72, DialogResult = DialogResult.OK };
            var cancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 237, Top = 72, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => ClickOk();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _title, _text, ok, cancel });
        }

        /// <summary>
        /// Opens the editor on label <paramref name="index"/> (1-based) of the group (or of its level
        /// <paramref name="actionSelector"/> when not -1); modal until closed unless <paramref name="hidden"/>.
        /// </summary>
        public void ShowWindow(Control owner, int application, int group, int index, bool unused, int actionSelector, bool hidden)
        {
            _group = _network.GetApplicationByAddress(application, true)?.GetGroupByAddress(group, true, false);
            _level = actionSelector >= 0 ? _group?.GetLevelByAddress(actionSelector, false) : null;
            _tags = _level != null ? _level.TagsDLT : _group?.TagsDLT;
            _variant = index - 1;
            TagDLT tag = _tags?.FirstOrDefault(t => t.Variant == _variant && (t.TagType == null || t.TagType == "TEXT"));
            _title.Text = $"Application {application}, group {group}" + (_level != null ? $", level {actionSelector}" : "") + $", label {index}";
            _text.Text = tag?.TagValue ?? string.Empty;
            if (!hidden)
                ShowDialog(owner?.FindForm());
        }

        /// <summary>Writes the edited text into the label (adding it when missing) and refreshes the lists.</summary>
        public void ClickOk()
        {
            if (_tags == null) return;
            TagDLT tag = _tags.FirstOrDefault(t => t.Variant == _variant && (t.TagType == null || t.TagType == "TEXT"));
            if (tag == null)
            {
                tag = _level != null ? new TagDLT(_variant, _level) : new TagDLT(_variant, _group);
                tag.TagType = "TEXT";
                _tags.Add(tag);
            }
            tag.TagValue = _text.Text;
            if (_level != null) _level.PopulateDynamicAll(); else _group.PopulateDynamicAll();
        }
    }
}
