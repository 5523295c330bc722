// Stand-in for Microsoft.Web.Management, client side: IIS Manager's module framework, which is not
// served anywhere. Only the members that ServerMaskClient and the IIS Manager stand-in call. A proxy
// runs its provider's service in-process, the part IIS Manager's remoting plays.
namespace Microsoft.Web.Management.Client
{
    using System;
    using System.Drawing;
    using Microsoft.Web.Management.Server;

    public static class ControlPanelCategoryInfo
    {
        public const string Security = "Security";
        public const string Iis = "Iis";
    }

    public interface IControlPanel
    {
        void RegisterPage(ModulePageInfo pageInfo);

        void RegisterPage(string categoryName, ModulePageInfo pageInfo);
    }

    /// <summary>
    /// How IIS Manager starts a client module.
    /// </summary>
    public interface IModule
    {
        void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo);
    }

    public sealed class ModuleInfo
    {
        private readonly string m_name;
        private readonly Type m_serviceType;

        public ModuleInfo(string name, Type serviceType)
        {
            m_name = name;
            m_serviceType = serviceType;
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// The provider's service, which the module's proxies call.
        /// </summary>
        public Type ServiceType
        {
            get { return m_serviceType; }
        }
    }

    public abstract class Module : IModule
    {
        private IServiceProvider m_serviceProvider;
        private ModuleInfo m_moduleInfo;

        public ModuleInfo ModuleInfo
        {
            get { return m_moduleInfo; }
        }

        protected virtual void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            m_serviceProvider = serviceProvider;
            m_moduleInfo = moduleInfo;
        }

        void IModule.Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            Initialize(serviceProvider, moduleInfo);
        }

        protected object GetService(Type serviceType)
        {
            return m_serviceProvider.GetService(serviceType);
        }
    }

    public sealed class ModulePageInfo
    {
        private readonly Module m_module;
        private readonly Type m_pageType;
        private readonly string m_title;
        private readonly string m_description;
        private readonly Image m_smallImage;
        private readonly Image m_largeImage;

        public ModulePageInfo(Module associatedModule, Type pageType, string title, string description, Image smallImage, Image largeImage)
        {
            m_module = associatedModule;
            m_pageType = pageType;
            m_title = title;
            m_description = description;
            m_smallImage = smallImage;
            m_largeImage = largeImage;
        }

        public Module AssociatedModule
        {
            get { return m_module; }
        }

        public Type PageType
        {
            get { return m_pageType; }
        }

        public string Title
        {
            get { return m_title; }
        }

        public string Description
        {
            get { return m_description; }
        }

        public Image SmallImage
        {
            get { return m_smallImage; }
        }

        public Image LargeImage
        {
            get { return m_largeImage; }
        }
    }

    public abstract class ModuleServiceProxy
    {
        internal ModuleService m_service;

        /// <summary>
        /// Runs the service's method of that name, as the server side would on IIS Manager's call.
        /// </summary>
        protected object Invoke(string methodName, params object[] parameters)
        {
            try
            {
                return m_service.GetType().GetMethod(methodName).Invoke(m_service, parameters);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }
    }
}

namespace Microsoft.Web.Management.Client.Win32
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Web.Management.Server;

    public abstract class ModuleDialogPage : UserControl
    {
        private Module m_module;

        public Module Module
        {
            get { return m_module; }
        }

        protected abstract bool CanApplyChanges { get; }

        protected abstract bool ApplyChanges();

        protected abstract void CancelChanges();

        /// <summary>
        /// IIS Manager hands the page its module when it opens it, then activates it.
        /// </summary>
        public void Initialize(Module module, ModulePageInfo pageInfo, object navigationData)
        {
            m_module = module;
            OnActivated(true);
        }

        protected virtual void OnActivated(bool initialActivation)
        {
        }

        /// <summary>
        /// The Apply task of IIS Manager's task pane.
        /// </summary>
        public bool Apply()
        {
            return CanApplyChanges && ApplyChanges();
        }

        /// <summary>
        /// The Cancel task of IIS Manager's task pane.
        /// </summary>
        public void Cancel()
        {
            CancelChanges();
        }

        protected ModuleServiceProxy CreateProxy(Type proxyType)
        {
            ModuleServiceProxy proxy = (ModuleServiceProxy)Activator.CreateInstance(proxyType);
            proxy.m_service = (ModuleService)Activator.CreateInstance(m_module.ModuleInfo.ServiceType);
            return proxy;
        }
    }
}
