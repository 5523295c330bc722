/*
 * Registers the ServerMask settings page with IIS Manager when the module loads, giving it a
 * title, a description and 16- and 32-pixel icons.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml.XPath;
using Microsoft.Web.Administration;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;
using System.Windows.Forms;
using ZenviLio;

namespace ServerMaskClient
{
    class ServerMaskClient : Microsoft.Web.Management.Client.Module
    {
        protected override void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            // The base class is initialized first so that GetService can supply the control panel
            // service.
            base.Initialize(serviceProvider, moduleInfo);

            IControlPanel controlPanel = (IControlPanel)GetService(typeof(IControlPanel));

            Bitmap smallImage = Resource.ServerMask_16x16.ToBitmap();
            Bitmap largeImage = Resource.ServerMask_32x32.ToBitmap();

            ModulePageInfo pageInfo = new ModulePageInfo(this, typeof(ServerMaskClientPage),
                                                            "ServerMask", "ServerMask Advanced access control",
                                                            smallImage, largeImage);
            // The same page info is registered three times, in the main page list and under the
            // Security and IIS categories, so the page appears in each grouping.
            controlPanel.RegisterPage(pageInfo);
            controlPanel.RegisterPage(ControlPanelCategoryInfo.Security, pageInfo);
            controlPanel.RegisterPage(ControlPanelCategoryInfo.Iis, pageInfo);
        }
   
    }

   
}
