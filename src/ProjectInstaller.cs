/*
 * Marked for the install tool, it runs InitializeComponent to register the service to run as
 * LocalSystem with automatic start; both AfterInstall handlers are empty.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace cortePrueba
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {

        }
    }
}
