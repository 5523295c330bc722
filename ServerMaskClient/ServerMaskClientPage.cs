/*
 * Lists the server's ServerMask profiles in a check-box list under the base page's activation
 * controls. Profiles arrive from ServiceProxy.GetConfigSettings as a PropertyBag of byte arrays
 * keyed 0 to n-1. Each one is read by BinaryFormatter with Profile.DesBinder as its binder, and
 * ApplyChanges writes them back under the same keys. Checking a box changes only that profile in
 * memory, and Cancel reloads everything from the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Web.Management.Server;
using ServerMaskData;
using ZenviLio;

namespace ServerMaskClient
{
    /// <summary>
    /// The ServerMask page: each profile with an on/off box and the names of its sites, below the
    /// activation part of its ZenviLio base.
    /// </summary>
    class ServerMaskClientPage : P80ActManagerClientPage
    {
        /// <summary>
        /// Kept in the same order as m_list.Items, so ProfileChecked finds a profile by its item's
        /// Index.
        /// </summary>
        private List<Profile> m_profiles = new List<Profile>();
        private ListView m_list = new ListView();

        public ServerMaskClientPage()
        {
            m_list.CheckBoxes = true;
            m_list.View = View.Details;
            m_list.Columns.Add("Profile", 150);
            m_list.Columns.Add("Sites", 400);
            // Placed at y 154, just below the base page's controls, whose designed height is 151.
            m_list.Location = new System.Drawing.Point(12, 154);
            m_list.Size = new System.Drawing.Size(560, 200);
            m_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_list.ItemChecked += new ItemCheckedEventHandler(this.ProfileChecked);
            this.Controls.Add(m_list);
            this.Size = new System.Drawing.Size(584, 366);
        }

        protected override void OnActivated(bool initialActivation)
        {
            base.OnActivated(initialActivation);
            // Only the first activation loads, so later activations keep unsaved edits in
            // m_profiles.
            if (initialActivation)
                LoadProfiles();
        }

        /// <summary>
        /// Gets every profile from the server and lists it.
        /// </summary>
        private void LoadProfiles()
        {
            PropertyBag bag = ServiceProxy.GetConfigSettings(null);
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Binder = new Profile.DesBinder();
            m_profiles.Clear();
            m_list.Items.Clear();
            // Reads bag[0] to bag[Count-1] by int key, so the server must key its entries as
            // ApplyChanges does.
            for (int i = 0; i < bag.Count; i++)
            {
                m_profiles.Add((Profile)serializer.Deserialize(new MemoryStream((byte[])bag[i])));
            }
            // All profiles are read before any item is added, so an ItemChecked raised while items
            // go in finds its profile.
            foreach (Profile profile in m_profiles)
            {
                List<string> names = new List<string>();
                foreach (Profile.Site site in profile.Sites)
                    names.Add(site.Name);
                // Site names are joined with ", ", so sites a and b show "a, b" and a profile with
                // no sites shows an empty cell.
                ListViewItem item = new ListViewItem(new string[] { profile.Name, String.Join(", ", names.ToArray()) });
                item.Checked = profile.Enabled;
                m_list.Items.Add(item);
            }
        }

        private void ProfileChecked(object sender, ItemCheckedEventArgs e)
        {
            // Enabled switches the profile's sites too, so only a real change sets it.
            Profile profile = m_profiles[e.Item.Index];
            if (profile.Enabled != e.Item.Checked)
                profile.Enabled = e.Item.Checked;
        }

        protected override bool CanApplyChanges
        {
            // Always true, so Apply is offered even when nothing changed.
            get { return true; }
        }

        /// <summary>
        /// Sends every profile back to the server, which saves it.
        /// </summary>
        protected override bool ApplyChanges()
        {
            PropertyBag bag = new PropertyBag();
            BinaryFormatter serializer = new BinaryFormatter();
            for (int i = 0; i < m_profiles.Count; i++)
            {
                MemoryStream mem = new MemoryStream();
                serializer.Serialize(mem, m_profiles[i]);
                // Each profile is serialized alone under its index, the key that LoadProfiles
                // reads back.
                bag.Add(i, mem.ToArray());
            }
            ServiceProxy.SaveConfigSettings(bag);
            return true;
        }

        protected override void CancelChanges()
        {
            LoadProfiles();
        }
    }
}
