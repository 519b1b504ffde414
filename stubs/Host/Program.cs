// Stand-in for the host application: starts the Software Update page the way the host would
// present a feature, with stand-in services and a simulated product adaptation.
namespace Host
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using Nokia.CareSuite.Configuration;
    using Nokia.CareSuite.PlugIns.MultiSoftwareUpdate;
    using Nokia.CareSuite.UI.Controls;

    public static class Program
    {
        /// <summary>
        /// Runs the commands of the start-up file given as argument, shows the page, then runs
        /// the commands read from standard input while the window is open.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            HostConnectionManager connectionManager = new HostConnectionManager();
            HostProductConfiguration productConfiguration = new HostProductConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.txt"));
            HostApplicationNetworkMode networkMode = new HostApplicationNetworkMode();
            HostCommands commands = new HostCommands(connectionManager, networkMode, Console.Out);

            MultiSoftwareUpdateView view = new MultiSoftwareUpdateView(connectionManager, productConfiguration, new HostActionReporting(Console.Out), networkMode, new HostReservationManager(Console.Out));
            SimulatedAdaptation adaptation = new SimulatedAdaptation(connectionManager, productConfiguration);
            view.AddSupport(adaptation, adaptation);
            view.Dock = DockStyle.Fill;

            if (args.Length > 0)
            {
                foreach (string line in File.ReadAllLines(args[0]))
                {
                    commands.Execute(line);
                }
            }

            FeatureAttribute feature = (FeatureAttribute)Attribute.GetCustomAttribute(typeof(MultiSoftwareUpdateView), typeof(FeatureAttribute));
            ResourceManager resources = new ResourceManager(feature.ResourceType);
            using (Form form = new Form())
            {
                form.Text = resources.GetString(feature.DisplayNameKey);
                form.Icon = (Icon)resources.GetObject(feature.IconKey);
                form.ClientSize = view.Size;
                form.Controls.Add(view);
                form.Shown += delegate
                {
                    ((IActivatable)view).Activate();
                    new Thread(() => ReadCommands(form, commands)) { IsBackground = true }.Start();
                };
                form.FormClosed += delegate { ((IActivatable)view).Deactivate(); };
                Application.Run(form);
            }
        }

        private static void ReadCommands(Form form, HostCommands commands)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string command = line;
                form.Invoke((MethodInvoker)(() => commands.Execute(command)));
            }
        }
    }
}
