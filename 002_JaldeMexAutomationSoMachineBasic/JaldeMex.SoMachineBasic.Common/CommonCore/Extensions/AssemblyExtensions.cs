using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The types of an assembly that could be loaded; types whose dependencies are missing are left out.
        /// </summary>
        public static IEnumerable<Type> GetLoadedTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
