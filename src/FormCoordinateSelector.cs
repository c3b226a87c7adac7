/*
 * A modal dialog for picking a Florida county and a State Plane coordinate system, where choosing
 * a county preselects its zone. The caller passes the active system name and the last county,
 * shows the form, and on OK reads the two public fields, which are filled from the combo boxes
 * only when OK is clicked.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SetCoordinateSystem
{
    class FormCoordinateSelector : Form
    {
        /// <summary>
        /// This stays "None" and selectedCounty stays null unless OK is clicked, so a cancelled
        /// dialog leaves these defaults.
        /// </summary>
        public string coordinateSystem = "None";
        public string selectedCounty;

        // Florida's counties by State Plane zone (NAD83), in the order of the systems after None.
        private static readonly string[] systems = { "None", "fl83-ef", "fl83-nf", "fl83-wf" };
        private static readonly string[][] counties =
        {
            "Alachua,Baker,Bradford,Brevard,Broward,Clay,Collier,Duval,Flagler,Glades,Hendry,Highlands,Indian River,Lake,Marion,Martin,Miami-Dade,Monroe,Nassau,Okeechobee,Orange,Osceola,Palm Beach,Putnam,Seminole,St. Johns,St. Lucie,Sumter,Union,Volusia".Split(','),
            "Bay,Calhoun,Columbia,Dixie,Escambia,Franklin,Gadsden,Gilchrist,Gulf,Hamilton,Holmes,Jackson,Jefferson,Lafayette,Leon,Liberty,Madison,Okaloosa,Santa Rosa,Suwannee,Taylor,Wakulla,Walton,Washington".Split(','),
            "Charlotte,Citrus,DeSoto,Hardee,Hernando,Hillsborough,Lee,Levy,Manatee,Pasco,Pinellas,Polk,Sarasota".Split(',')
        };

        public FormCoordinateSelector(string activeCs, string county)
        {
            ComboBox comboCounty = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Sorted = true, Left = 130, Top = 10 };
            // This list is left unsorted, unlike the county list, so item indices stay aligned
            // with the systems array that the county handler indexes into.
            ComboBox comboSystem = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 40 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 100, Top = 75 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 180, Top = 75 };
            comboCounty.Items.AddRange(counties.SelectMany(c => c).ToArray());
            comboSystem.Items.AddRange(systems);
            // Picks the chosen county's zone: FindIndex finds the group holding the exact name,
            // and adding 1 skips None. Leon, in group 1, selects index 2, fl83-nf, while a name in
            // no group gives -1 + 1 = 0, None. The handler is attached before the county is set
            // below, so the initial county also drives the zone.
            comboCounty.SelectedIndexChanged += (sender, e) =>
                comboSystem.SelectedIndex = 1 + Array.FindIndex(counties, c => c.Contains(comboCounty.Text));
            comboCounty.SelectedItem = county;

            // An active system found in the list overrides the county's zone. Otherwise the
            // county's zone stays, or None when nothing was selected (index -1).
            int active = comboSystem.FindStringExact(activeCs);
            comboSystem.SelectedIndex = active >= 0 ? active : Math.Max(comboSystem.SelectedIndex, 0);

            ok.Click += (sender, e) => { coordinateSystem = comboSystem.Text; selectedCounty = comboCounty.Text; };
            Text = "Set Coordinate System";
            ClientSize = new System.Drawing.Size(270, 110);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "County", Left = 10, Top = 13 }, comboCounty,
                new Label { Text = "Coordinate system", Left = 10, Top = 43, Width = 115 }, comboSystem, ok, cancel
            });
        }
    }
}
