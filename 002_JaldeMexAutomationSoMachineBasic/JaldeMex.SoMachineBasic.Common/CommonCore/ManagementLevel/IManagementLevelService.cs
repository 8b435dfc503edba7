using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// The catalogue versions (functional levels) this software can work with.
    /// </summary>
    public interface IManagementLevelService
    {
        bool CheckCatalogCompatibility(Version catalogVersion);

        Version GetCatalogVersionMax();

        Version GetCatalogCompatibleVersion(Version catalogVersion);

        /// <summary>
        /// The catalogue version whose limits apply at a management level.
        /// </summary>
        Version GetCatalogVersionFromMntLevel(Entities.ManagementLevel level);
    }
}
