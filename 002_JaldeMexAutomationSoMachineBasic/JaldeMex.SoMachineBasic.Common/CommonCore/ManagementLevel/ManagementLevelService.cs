using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Catalogue versions from CatalogVersionMin up to CatalogVersionMax are known; a newer
    /// version of the same major generation is read as the highest known one.
    /// </summary>
    public class ManagementLevelService : IManagementLevelService
    {
        public static readonly Version CatalogVersionMin = new Version(1, 0, 0, 0);
        public static readonly Version CatalogVersionMax = new Version(1, 0, 0, 0);

        public bool CheckCatalogCompatibility(Version catalogVersion)
        {
            return catalogVersion != null && catalogVersion >= CatalogVersionMin && catalogVersion.Major == CatalogVersionMax.Major;
        }

        public Version GetCatalogVersionMax()
        {
            return CatalogVersionMax;
        }

        public Version GetCatalogCompatibleVersion(Version catalogVersion)
        {
            if (catalogVersion == null || catalogVersion > CatalogVersionMax)
            {
                return CatalogVersionMax;
            }

            return catalogVersion < CatalogVersionMin ? CatalogVersionMin : catalogVersion;
        }

        /// <summary>
        /// The highest level (a new project's) works with the newest catalogue; every lower level
        /// keeps to the oldest one, whose limits all catalogues honour.
        /// </summary>
        public Version GetCatalogVersionFromMntLevel(Entities.ManagementLevel level)
        {
            return level == Entities.ManagementLevel.Extensions ? CatalogVersionMax : CatalogVersionMin;
        }
    }
}
