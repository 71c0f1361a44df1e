/*
 * Dialog that creates a new group for one device: it proposes the lowest unused group ID and lists
 * the device's groups as possible parents. On a valid OK it exposes the new group through the
 * Group property and ends with DialogResult OK.
 */
using System;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Interface.Forms;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class AddGroup : Form
    {
        Device Device;

        /// <summary>
        /// Stays null unless OK passed validation.
        /// </summary>
        public Group Group { get; private set; }

        public AddGroup(Device Dev)
        {
            InitializeComponent();
            Device = Dev;

            // The first free ID
            ushort id = 1;
            while (GroupExists(id)) id++;
            TextBoxID.Text = id.ToString();

            // Index 0 means no parent, and entry i stands for Device.Groups[i - 1], so the groups
            // list must keep its order until OK.
            ComboBoxParent.Items.Add("-");
            foreach (Group g in Device.Groups) ComboBoxParent.Items.Add(g.Name);
            ComboBoxParent.SelectedIndex = 0;
        }

        bool GroupExists(ushort id)
        {
            foreach (Group g in Device.Groups)
                if (g.GroupID == id) return true;
            return false;
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            ushort id;
            // Zero and taken IDs are refused, e.g. 3 when a group with ID 3 exists.
            if (!ushort.TryParse(TextBoxID.Text, out id) || id == 0 || GroupExists(id))
            {
                InfoBox.Show("Add group", "Group ID \"" + TextBoxID.Text + "\"", "is no valid ID or exists already", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Exclamation);
                return;
            }

            Group = new Group(Device, id, TextBoxName.Text);
            if (ComboBoxParent.SelectedIndex > 0) Group.ParentGroupID = Device.Groups[ComboBoxParent.SelectedIndex - 1].GroupID;

            DialogResult = DialogResult.OK;
        }
    }
}
