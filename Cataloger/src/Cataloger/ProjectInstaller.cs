/*
 * Lets the install tool find this installer through RunInstaller(true), registering the service
 * InitializeComponent configures.
 */
using System.ComponentModel;

namespace Cataloger
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
