/*
 * Lets the user pick which service, and then which port, of a multi-service WsdlSource to
 * document, writing each choice straight into the source. Picking a service clears the source's
 * port and fills the port list from GetPorts. A lone port is selected automatically, which in turn
 * sets PortName through the port handler. Bind restores a saved selection, and IsValid needs both
 * names whenever the source has several services.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Property page choosing the service and port of a WSDL that defines several of them.
    /// </summary>
    public class ServiceSelectionPage : UserControl, IPropertyControl
    {
        private WsdlSource mSource;
        private ComboBox mServices = new ComboBox();
        private ComboBox mPorts = new ComboBox();

        public ServiceSelectionPage(WsdlSource source)
        {
            Label serviceLabel = new Label();
            Label portLabel = new Label();
            serviceLabel.Text = "Service:";
            serviceLabel.SetBounds(3, 6, 80, 20);
            portLabel.Text = "Port:";
            portLabel.SetBounds(3, 36, 80, 20);
            // The controls are laid out in code here, with no designer.
            mServices.SetBounds(90, 3, 320, 21);
            mPorts.SetBounds(90, 33, 320, 21);
            // DropDownList allows no typed text, so SelectedItem is always one of the listed names
            // or null.
            mServices.DropDownStyle = mPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            // Anchoring to the right makes both lists widen with the page.
            mServices.Anchor = mPorts.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            mServices.SelectedIndexChanged += mServices_SelectedIndexChanged;
            mPorts.SelectedIndexChanged += mPorts_SelectedIndexChanged;
            Controls.AddRange(new Control[] { serviceLabel, mServices, portLabel, mPorts });
            Size = new System.Drawing.Size(429, 258);
            // Assigned after the handlers are attached; they only fire once items are added in
            // Bind.
            mSource = source;
        }

        public string Heading
        {
            get { return "Select Service"; }
        }

        public string Summary
        {
            get { return "This WSDL defines several services or ports; select the one to document."; }
        }

        /// <summary>
        /// Only shown when the WSDL defines more than one service or port.
        /// </summary>
        public bool Skip
        {
            // Single-service sources skip the page, and for them Bind and IsValid do nothing.
            get { return !mSource.HasMultipleServices; }
        }

        public void Bind(Project project, Source source)
        {
            mSource = (WsdlSource)source;
            if (mSource.HasMultipleServices)
            {
                // Saved first, because selecting the service below runs
                // mServices_SelectedIndexChanged, which sets PortName to null and refills the port
                // list.
                string portName = mSource.PortName;
                mServices.Items.Clear();
                mServices.Items.AddRange(mSource.GetServices().ToArray());
                mServices.SelectedItem = mSource.ServiceName;
                // Puts the saved port back into the refilled list, replacing any single port the
                // service handler selected by itself.
                mPorts.SelectedItem = portName;
            }
        }

        public bool IsValid(bool suppressMessages)
        {
            // Both names are required only when there are several services to pick from.
            if (mSource.HasMultipleServices && (mSource.ServiceName == null || mSource.PortName == null))
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("A service and a port must be selected.", "No service selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return false;
            }
            return true;
        }

        private void mServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSource.ServiceName = mServices.SelectedItem as string;
            // A port from the previous service is not kept.
            mSource.PortName = null;
            mPorts.Items.Clear();
            mPorts.Items.AddRange(mSource.GetPorts(mSource.ServiceName).ToArray());
            if (mPorts.Items.Count == 1)
            {
                // Fires mPorts_SelectedIndexChanged, so a service with exactly one port needs no
                // second choice.
                mPorts.SelectedIndex = 0;
            }
        }

        private void mPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no item selected this sets PortName to null, which IsValid rejects.
            mSource.PortName = mPorts.SelectedItem as string;
        }
    }
}
