// Stand-in for Microsoft.Web.Management, server side: IIS Manager's module framework, which is not
// served anywhere. Only the members that ServerMaskServer and the IIS Manager stand-in call.
namespace Microsoft.Web.Management.Server
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Server-side types shared by a module provider, its service and the host: a scope enum,
    /// abstract provider and service bases, a module definition, a method attribute and an
    /// int-keyed property bag.
    /// </summary>
    public enum ManagementScope
    {
        Server,
        Site,
        Application
    }

    public interface IManagementContext
    {
    }

    public abstract class ModuleProvider
    {
        private string m_name;

        /// <summary>
        /// Set by the host to the name the provider is registered under in administration.config.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public abstract Type ServiceType { get; }

        public abstract ModuleDefinition GetModuleDefinition(IManagementContext context);

        public abstract bool SupportsScope(ManagementScope scope);
    }

    public sealed class ModuleDefinition
    {
        private readonly string m_name;
        private readonly string m_clientModuleTypeName;

        public ModuleDefinition(string name, string clientModuleTypeName)
        {
            m_name = name;
            m_clientModuleTypeName = clientModuleTypeName;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string ClientModuleTypeName
        {
            get { return m_clientModuleTypeName; }
        }
    }

    public abstract class ModuleService
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ModuleServiceMethodAttribute : Attribute
    {
        private bool m_passThrough;

        public bool PassThrough
        {
            get { return m_passThrough; }
            set { m_passThrough = value; }
        }
    }

    [Serializable]
    public sealed class PropertyBag
    {
        private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();

        public int Count
        {
            get { return m_values.Count; }
        }

        public object this[int key]
        {
            get { return m_values[key]; }
            set { m_values[key] = value; }
        }

        public void Add(int key, object value)
        {
            m_values.Add(key, value);
        }
    }
}
