/*
 * A MicroStation add-in whose key-ins assign or remove a geographic coordinate system on the
 * active model by sending "geocoordinate" key-ins through the input queue. Run only hooks empty
 * reload and unload handlers and returns 0. Dialog reads the active coordinate system name and the
 * saved County setting, hands both to a selector form, and acts only when the form returns OK. The
 * FL83 key-ins skip the form and assign a fixed name.
 */
using System;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;

namespace SetCoordinateSystem
{
    [AddIn(MdlTaskID = "SetCoordinateSystem")]
    sealed class Program:AddIn
    {
        public static Program Addin = null;
        public static Bentley.Interop.MicroStationDGN.Application comApp = null;

        private Program(IntPtr mdlDesc): base (mdlDesc)
        {
            // Publishes the loaded instance through the static Addin field.
            Addin = this;
            return;
        }

        /// <summary>
        /// The Run function is called after the AddIn is loaded.
        /// This is where event handlers and callbacks should be registered through the platform framework.
        /// </summary>
        /// <param name="commandLine"></param>
        /// <returns>A value of 0 implies success. Returning anything other than 0 indicates failure. This will cause the AddIn to unloaded immediately.</returns>
        protected override int Run(String[] commandLine)
        {
            
            this.ReloadEvent += new AddIn.ReloadEventHandler(SetCoordinateSystem_ReloadEvent);
            this.UnloadedEvent += new AddIn.UnloadedEventHandler(SetCoordinateSystem_UnloadedEvent);

            return 0;
        }
        private void SetCoordinateSystem_ReloadEvent(AddIn sender, AddIn.ReloadEventArgs eventArgs)
        {
            return;
        }

        private void SetCoordinateSystem_UnloadedEvent(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
            return;
        }

        protected override void OnUnloading(AddIn.UnloadingEventArgs eventArgs)
        {
            base.OnUnloading(eventArgs);
        }

        private static System.Resources.ResourceManager resourceManager
        {
            get { return Properties.Resources.ResourceManager; }
        }
    }
    class KeyinCommands
    {
        public static void Dialog(string unparsed)
        {
            ModelReference mr = Utilities.ComApp.ActiveModelReference;
            Bentley.Interop.MicroStationDGN.GeographicCoordinateSystem gcs = mr.GetGCS(true);
            // Stays empty when the model has no coordinate system, so the form gets an empty name
            // rather than null.
            string activeCs = string.Empty;
            if (gcs != null)
                activeCs = gcs.Name;


            string county = Properties.Settings.Default.County;

            FormCoordinateSelector fcr = new FormCoordinateSelector(activeCs, county);
            string coordinateSystem = "None";

            fcr.Refresh();

            // On Cancel nothing is sent and the saved county keeps its old value.
            if (fcr.ShowDialog() == DialogResult.OK)
            {
                coordinateSystem = fcr.coordinateSystem;

                // The form's "None" choice deletes the model's coordinate system; any other value
                // is appended to the assign key-in, e.g. "fl83-ef" gives "geocoordinate assign
                // fl83-ef".
                if (coordinateSystem != "None")
                    Utilities.ComApp.CadInputQueue.SendCommand("geocoordinate assign " + coordinateSystem);
                else
                    Utilities.ComApp.CadInputQueue.SendCommand("geocoordinate delete");

                // The chosen county is persisted so the next Dialog call passes it back to the
                // form.
                Properties.Settings.Default.County = fcr.selectedCounty;
                Properties.Settings.Default.Save();
            }                
            // Modal forms are not disposed when closed, so this releases it.
            fcr.Dispose();
        }
        /// <summary>
        /// Unlike Dialog, these key-ins leave the saved County setting unchanged.
        /// </summary>
        public static void FL83EF(string unparsed)
        {
            Utilities.ComApp.CadInputQueue.SendCommand("geocoordinate assign fl83-ef");
        }
        public static void FL83NF(string unparsed)
        {
            Utilities.ComApp.CadInputQueue.SendCommand("geocoordinate assign fl83-nf");
        }

        public static void FL83WF(string unparsed)
        {
            Utilities.ComApp.CadInputQueue.SendCommand("geocoordinate assign fl83-wf");
        }
    }
}
