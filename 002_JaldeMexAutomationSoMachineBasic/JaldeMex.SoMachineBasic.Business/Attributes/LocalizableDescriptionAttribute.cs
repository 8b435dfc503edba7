using System;
using System.ComponentModel;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Business.Attributes
{
    /// <summary>
    /// A description of an enum value read from localised resources by its key, with the key
    /// itself when the resources lack it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly ResourceManager _resourceManager;

        public LocalizableDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceKey = resourceKey;
            _resourceManager = new ResourceManager(resourceType);
        }

        public override string Description
        {
            get
            {
                string description = null;
                try
                {
                    description = _resourceManager.GetString(_resourceKey);
                }
                catch (MissingManifestResourceException)
                {
                }
                return string.IsNullOrEmpty(description) ? _resourceKey : description;
            }
        }
    }
}
