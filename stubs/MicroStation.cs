// A plain stand-in for MicroStation, the CAD system that loads the add-in, with a key-in prompt on standard input.
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.MstnPlatformNET
{
    public class AddInAttribute : Attribute { public string MdlTaskID { get; set; } }

    public abstract class AddIn
    {
        public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
        public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);
        public class ReloadEventArgs { }
        public class UnloadedEventArgs { }
        public class UnloadingEventArgs { }
        public event ReloadEventHandler ReloadEvent;
        public event UnloadedEventHandler UnloadedEvent;

        protected AddIn(IntPtr mdlDesc) { }
        protected abstract int Run(string[] commandLine);
        protected virtual void OnUnloading(UnloadingEventArgs eventArgs) { }

        public static void Main(string[] args)
        {
            Assembly assembly = Assembly.LoadFrom(args[0]);
            AddIn addIn = (AddIn)assembly.GetTypes().First(t => t.IsSubclassOf(typeof(AddIn)))
                .GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)[0].Invoke(new object[] { IntPtr.Zero });
            if (addIn.Run(args) != 0)
                return;
            XDocument commands = XDocument.Load(assembly.GetManifestResourceStream("commands.xml"));
            for (string line; (line = Console.ReadLine()) != null;)
            {
                foreach (XElement handler in commands.Descendants(commands.Root.GetDefaultNamespace() + "KeyinHandler"))
                {
                    string keyin = (string)handler.Attribute("Keyin"), function = (string)handler.Attribute("Function");
                    int dot = function.LastIndexOf('.');
                    if (line.StartsWith(keyin, StringComparison.OrdinalIgnoreCase))
                        assembly.GetType(function.Remove(dot)).GetMethod(function.Substring(dot + 1))
                            .Invoke(null, new object[] { line.Substring(keyin.Length).Trim() });
                }
            }
        }
    }
}

namespace Bentley.MstnPlatformNET.InteropServices
{
    public static class Utilities { public static Application ComApp { get; } = new Application(); }
}

namespace Bentley.Interop.MicroStationDGN
{
    public class Application
    {
        public ModelReference ActiveModelReference { get; } = new ModelReference();
        public CadInputQueue CadInputQueue => new CadInputQueue { model = ActiveModelReference };
    }

    public class ModelReference
    {
        internal GeographicCoordinateSystem gcs;
        public GeographicCoordinateSystem GetGCS(bool unused) => gcs;
    }

    public class GeographicCoordinateSystem { public string Name { get; internal set; } }

    public class CadInputQueue
    {
        internal ModelReference model;

        /// <summary>
        /// Writes the command to standard output and acts on it at once, modelling only
        /// geocoordinate assign and geocoordinate delete on the one model. Any other key-in is
        /// printed and ignored, whereas MicroStation queues each key-in and runs it.
        /// </summary>
        public void SendCommand(string command)
        {
            Console.WriteLine(command);
            if (command.StartsWith("geocoordinate assign "))
                model.gcs = new GeographicCoordinateSystem { Name = command.Substring(21) };
            else if (command == "geocoordinate delete")
                model.gcs = null;
        }
    }
}
