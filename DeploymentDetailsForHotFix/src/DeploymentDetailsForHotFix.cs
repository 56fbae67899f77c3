/*
 * A Windows Forms tool that takes four version strings on the command line and stores them in
 * static HotFixCommon fields. When its form loads, it marks one entry in a hot-fix list XML file
 * with Source="Yes". It reads the installed major, minor, update and hotfix numbers from the
 * registry, then walks the WelbezaHotFix nodes in document order and compares those numbers with
 * each node's OldVersion attributes. The form has no controls: its Load handler does all the work
 * and then closes it, which ends Application.Run. Each abort path logs a line, writes an error
 * record built by PrepareErrorXML, and calls AbortInstaller.
 */
using HotFixCommonWorkSpace;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace DeploymentDetailsForHotFix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls must come before the first form is created, because
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // The arguments are positional: major, minor, update, hotfix. Any other count only
                // shows the usage text and returns, so nothing is marked and AbortInstaller is not
                // called.
                if(args.Length == 4)
                    Application.Run(new DeploymentDetailsForHotFix(args[0], args[1],args[2], args[3]));
                else 
                    MessageBox.Show("Please run the utility from Command Prompt with the arguments MajorNumber,MinorNumber,UpdateNumber,HotFixNumber.\n Syntax: <installationDir>\\IXLAREN HotFixes \\DeploymentDetailsForHotFix.exe <MajorNumber> <MinorNumber> <UpdateNumber> <HotFixNumber>");
            }
            catch (Exception ex)
            {
                // Reports exceptions from the form's constructor or from Run, passing only the
                // exception message to AbortInstaller.
                HotFixCommon.AbortInstaller("Aborting Installer as exception occured. Exception -> " + ex.Message);
            }
        }
    }
    
}

namespace DeploymentDetailsForHotFix
{
    /// <summary>
    /// A form used only as a host for the marking step, which runs from its Load event.
    /// </summary>
    public class DeploymentDetailsForHotFix : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first, so the Load handler is already attached before the form
        /// is shown. The four strings go into process-wide static fields unchecked, so any later
        /// HotFixCommon code reads whatever text was passed.
        /// </summary>
        public DeploymentDetailsForHotFix(string MajorNumber, string MinorNumber, string UpdateNumber, string HotFixNumber)
        {
            InitializeComponent();
            HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
        }

        /// <summary>
        /// Marks the node whose OldVersion attributes match the registry. Major and minor must read
        /// cleanly. Update and hotfix fall back to "0" when their keys are reported as not found.
        /// The XML file is saved right after the single edit, and the method stops at the first
        /// match.
        /// </summary>
        private void MarkCurrentHotFixNodeFromHotFixXML()
        {
            XmlDocument xmlDoc = null;
            XPathNodeIterator nodes = null;
            string xmlFilePath;
            string majorNumber = null;
            string minorNumber = null;
            string updateNumber = null;
            string hotFixNumber = null;
            string outputString;
            FileInfo hotFixXMLFileInfo = null;
            bool hotFixNodeFound = false;
            try
            {
                HotFixCommon.WriteToGlobalLog("Process to mark Installed HotFix Node as \"Source\" Started.");
                // An empty or null result from ReadWelbezaRegistry means the read succeeded; any
                // other text is treated as a failure message and aborts. Major and minor must both
                // be present before the file is touched.
                if (string.IsNullOrEmpty((outputString = HotFixCommon.ReadWelbezaRegistry("Major Version Number", ref majorNumber))))
                {
                    if (string.IsNullOrEmpty((outputString = HotFixCommon.ReadWelbezaRegistry("Minor Version Number", ref minorNumber))))
                    {
                        // Only a message containing "not found" is replaced by "0"; any other
                        // non-null message leaves the value as the ref call set it, and the run
                        // goes on without aborting. For example, with no "HotFix Number" key,
                        // hotFixNumber becomes "0", so only nodes with OldVersionHotFixNumber="0"
                        // can match.
                        if((outputString = HotFixCommon.ReadWelbezaRegistry("Update Version Number", ref updateNumber)) != null && outputString.Contains("not found"))
                            updateNumber = "0"; //If localdm is updated with old setup, registry key "UpdateNumber" will not be present. so assigning default value "0". This is for "HotFixNumber".
                        if((outputString = HotFixCommon.ReadWelbezaRegistry("HotFix Number", ref hotFixNumber)) != null && outputString.Contains("not found"))
                            hotFixNumber = "0"; //If localdm is updated with old setup, registry key "HotFixNumber" will not be present. so assigning default value "0".
                        xmlFilePath = HotFixCommon.GetMigrationConfigurationFilePath("SASMOMHotFixesList");
                        hotFixXMLFileInfo = new FileInfo(xmlFilePath);
                        // Clears the read-only flag so the later Save can overwrite the file. If
                        // the file is missing, this setter throws, and the catch below aborts the
                        // run.
                        hotFixXMLFileInfo.IsReadOnly = false;
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(xmlFilePath);
                        // The path is relative to the document root, so the root element must be
                        // WelbezaHotFixList.
                        nodes = xmlDoc.CreateNavigator().Select("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix");
                        // Count does not advance the iterator, so the MoveNext loop below still
                        // starts before the first node.
                        if (nodes.Count == 0)
                        {
                            HotFixCommon.WriteToGlobalLog("No nodes present in \"SASMOMHotFixesList.xml\" for XPath \"WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix\" hence aborting installer.");
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "No nodes present in \"SASMOMHotFixesList.xml\" for XPath \"WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix\" hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                            HotFixCommon.AbortInstaller("No nodes present in \"SASMOMHotFixesList.xml\" for XPath \"WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix\" hence aborting installer.");
                        }
                        // Nodes are visited in document order. The loop ends at the first match or
                        // when the iterator runs out.
                        while (nodes.MoveNext())
                        {
                            // Each node reached must have all four OldVersion attributes
                            // non-empty, and this is checked before any comparison. So a node
                            // missing one aborts the run even if a later node would have matched.
                            // GetAttribute returns an empty string for a missing attribute, which
                            // makes "missing" and "empty" fail alike.
                            if (!string.IsNullOrEmpty(nodes.Current.GetAttribute("OldVersionMajorNumber", "")))
                            {
                                if (!string.IsNullOrEmpty(nodes.Current.GetAttribute("OldVersionMinorNumber", "")))
                                {
                                    if (!string.IsNullOrEmpty(nodes.Current.GetAttribute("OldVersionUpdateNumber", "")))
                                    {
                                        if (!string.IsNullOrEmpty(nodes.Current.GetAttribute("OldVersionHotFixNumber", "")))
                                        {
                                            // The comparison is an exact string match, so "01" in
                                            // the file does not match "1" from the registry. All
                                            // four values must match.
                                            if (nodes.Current.GetAttribute("OldVersionMajorNumber", "") == majorNumber && nodes.Current.GetAttribute("OldVersionMinorNumber", "") == minorNumber && nodes.Current.GetAttribute("OldVersionUpdateNumber", "") == updateNumber && nodes.Current.GetAttribute("OldVersionHotFixNumber", "") == hotFixNumber)
                                            {
                                                // An empty result here means the Source attribute is
                                                // absent or present with no value. Otherwise an
                                                // existing Source attribute is overwritten below.
                                                if (string.IsNullOrEmpty(nodes.Current.GetAttribute("Source", "")))
                                                {
                                                    // The navigator comes from an XmlDocument, so the
                                                    // new attribute is added to xmlDoc itself, and the
                                                    // navigator stays on the element.
                                                    nodes.Current.CreateAttribute("", "Source", "", "Yes");
                                                    // The whole document is written back to the same
                                                    // path it was loaded from.
                                                    xmlDoc.Save(xmlFilePath);
                                                    HotFixCommon.WriteToGlobalLog("Process to mark Installed HotFix Node as \"Source\" completed successfully.");
                                                }
                                                else
                                                {
                                                    // MoveToAttribute moves the shared navigator onto
                                                    // the attribute. SetValue then changes it in xmlDoc,
                                                    // and MoveToParent puts the navigator back on the
                                                    // element.
                                                    if (nodes.Current.MoveToAttribute("Source", ""))
                                                    {
                                                        nodes.Current.SetValue("Yes");
                                                        nodes.Current.MoveToParent();
                                                        xmlDoc.Save(xmlFilePath);
                                                        HotFixCommon.WriteToGlobalLog("Process to mark Installed HotFix Node as \"Source\" completed successfully.");
                                                    }
                                                    else
                                                    {
                                                        HotFixCommon.WriteToGlobalLog("Unable to locate current node from \"SASMOMHotFixesList.xml\" hence aborting installer.");
                                                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate current node from \"SASMOMHotFixesList.xml\" hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                                                        HotFixCommon.AbortInstaller("Unable to locate current node from \"SASMOMHotFixesList.xml\" hence aborting installer.");
                                                    }
                                                }
                                                // If no node matches, the installer is aborted
                                                // after the loop.
                                                hotFixNodeFound = true;
                                                // Only the first matching node is changed. Later
                                                // duplicates and the Source values on other nodes
                                                // are left as they are.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            HotFixCommon.WriteToGlobalLog("Unable to locate attribute \"OldVersionHotFixNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate attribute \"OldVersionHotFixNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                                            HotFixCommon.AbortInstaller("Unable to locate attribute \"OldVersionHotFixNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                        }
                                    }
                                    else
                                    {
                                        HotFixCommon.WriteToGlobalLog("Unable to locate attribute \"OldVersionUpdateNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate attribute \"OldVersionUpdateNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                                        HotFixCommon.AbortInstaller("Unable to locate attribute \"OldVersionUpdateNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                    }
                                }
                                else
                                {
                                    HotFixCommon.WriteToGlobalLog("Unable to locate attribute \"OldVersionMinorNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate attribute \"OldVersionMinorNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                                    HotFixCommon.AbortInstaller("Unable to locate attribute \"OldVersionMinorNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                }
                            }
                            else
                            {
                                HotFixCommon.WriteToGlobalLog("Unable to locate attribute \"OldVersionMajorNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate attribute \"OldVersionMajorNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                                HotFixCommon.AbortInstaller("Unable to locate attribute \"OldVersionMajorNumber\" for one of the node from WelbezaUpdatesList.xml hence aborting installer.");
                            }
                        }
                        // Reached when the list has nodes with all four attributes but none match
                        // the registry values.
                        if (!hotFixNodeFound)
                        {
                            HotFixCommon.WriteToGlobalLog("Unable to locate installed HotFix node in \"SASMOMHotFixesList.xml\" hence aborting installer.");
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate installed HotFix node in \"SASMOMHotFixesList.xml\" hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                            HotFixCommon.AbortInstaller("Unable to locate installed HotFix node in \"SASMOMHotFixesList.xml\" hence aborting installer.");
                        }
                    }
                    else
                    {
                        HotFixCommon.WriteToGlobalLog("Unable to read registry for key \"Minor Version Number\" hence aborting installer.");
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to read registry for key \"Minor Version Number\" hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                        HotFixCommon.AbortInstaller("Unable to read registry for key \"Minor Version Number\" hence aborting installer.");
                    }
                }
                else
                {
                    HotFixCommon.WriteToGlobalLog("Unable to read registry for key \"Major Version Number\" hence aborting installer.");
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to read registry for key \"Major Version Number\" hence aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                    HotFixCommon.AbortInstaller("Unable to read registry for key \"Major Version Number\" hence aborting installer.");
                }
            }
            catch (Exception e)
            {
                // The catch covers load, parse and save failures, and any error thrown by the
                // registry or path helpers. Unlike the other abort paths, it also shows the
                // message to the user before aborting.
                HotFixCommon.WriteToGlobalLog("Exception occured while marking Current Update Node from WelbezaUpdates XML.");
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(e, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                MessageBox.Show("Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                HotFixCommon.AbortInstaller(e.Message);
            }
        }

        /// <summary>
        /// Runs before the form is shown. The marking happens synchronously, and Close on the main
        /// form ends the message loop, so the window never appears and Main returns.
        /// </summary>
        private void DeploymentDetailsForHotFix_Load(object sender, EventArgs e)
        {
            HotFixCommon.WriteToGlobalLog("**************************Deployment Details*****************************");
            HotFixCommon.WriteToGlobalLog("Accepting Deployment Details started");
            MarkCurrentHotFixNodeFromHotFixXML();
            Close();
        }

        /// <summary>
        /// Releases the designer container when one exists, then lets Form release its window
        /// handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the size and title and wires the Load handler; there are no child controls to
        /// lay out.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "DeploymentDetailsForHotFix";
            this.Text = "DeploymentDetailsForHotFix";
            this.Load += new System.EventHandler(this.DeploymentDetailsForHotFix_Load);
            this.ResumeLayout(false);
        }
    }
}
