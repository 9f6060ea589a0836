using System.Collections.Generic;

namespace LANNOLOR.Services
{
    /// <summary>
    /// Keeps the services shared between the panels of the viewer, each under its name.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly IDictionary<string, object> _services = new Dictionary<string, object>();

        /// <summary>
        /// A service registered again under the same name replaces the earlier one.
        /// </summary>
        public static void Register(object service, string name)
        {
            _services[name] = service;
        }
    }
}
