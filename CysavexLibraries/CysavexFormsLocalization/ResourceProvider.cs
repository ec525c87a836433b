using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CysavexFormsLocalization
{
    /// <summary>
    /// Hands out one ResourceManager per resource name and assembly, created on first use and
    /// reused after that.
    /// </summary>
    public static class ResourceProvider
    {
        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

        public static ResourceManager Get(string name, Assembly assembly)
        {
            string key = assembly.FullName + "|" + name;
            lock (managers)
            {
                ResourceManager manager;
                if (!managers.TryGetValue(key, out manager))
                {
                    manager = new ResourceManager(name, assembly);
                    managers.Add(key, manager);
                }
                return manager;
            }
        }
    }
}
