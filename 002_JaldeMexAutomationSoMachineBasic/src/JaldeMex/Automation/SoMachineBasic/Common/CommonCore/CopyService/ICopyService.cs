#region using directives
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.Services.DataStructures;
using JaldeMex.Automation.SoMachineBasic.Entities.Unmanaged.KernelServices.Services.Device;
using JaldeMex.Automation.SoMachineBasic.Entities.Unmanaged.KernelServices.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Unmanaged.KernelServices.Services.Project;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// Service to store and copy entities.
    /// </summary>
    public interface IEntityCopyService
    {
        /// <summary>
        /// Gets the copy options.
        /// </summary>
        /// <param name="isCopyAllowed"></param>
        /// <returns></returns>
        CopyOptionType GetCopyOptions(out bool isCopyAllowed);

        /// <summary>
        /// Sets the copy options.
        /// </summary>
        /// <param name="copyOptionType">The copy option type.</param>
        /// <param name="ladderEntities">Ladder entities that will be copied.</param>
        void SetCopyOptions(CopyOptionType copyOptionType, IList<LadderEntity> ladderEntities);

        /// <summary>
        /// Gets a value indicating whether [copy memory entity service].
        /// </summary>
        /// <value><c>true</c> if [copy memory entity service]; otherwise, <c>false</c>.</value>
        bool CopyMemoryEntityService { get; set; }

        /// <summary>
        /// Show/hide warning if copy option is different
        /// </summary>
        /// <param name="copyOptionType">The copy option type.</param>
        /// <returns></returns>
        bool DisplayConfirmation(CopyOptionType copyOptionType);

        #region Copy Entities Services

        /// <summary>
        /// Copies the device.
        /// </summary>
        /// <param name="entityRepositoryService">The entity repository service.</param>
        /// <param name="device">The device.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="entityFactoryService">The entity factory service.</param>
        /// <returns>
        /// Boolean value indicating whether the copy operation SUCCEEDED or not.
        /// </returns>
        bool CopyDevice(IEntityRepositoryService entityRepositoryService, DeviceEntity device, Guid deviceId,
            IEntityFactoryService entityFactoryService);

        /// <summary>
        /// Copies the memory range entity.
        /// </summary>
        /// <param name="memoryRangeEntity">The memory range entity.</param>
        /// <param name="memoryRangeEntityId">The memory range entity id.</param>
        /// <param name="entityFactoryService">The entity factory service.</param>
        void CopyMemoryRangeEntity(IEntityRepositoryService entityRepositoryService, MemoryRangeEntity memoryRangeEntity,
            Guid memoryRangeEntityId, IEntityFactoryService entityFactoryService);

        /// <summary>
        /// Copies the pou entity.
        /// </summary>
        /// <param name="entityRepositoryService">The entity repository service.</param>
        /// <param name="pouEntity">The device.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="entityFactoryService">The entity factory service.</param>
        /// <param name="isPouCopied">Is th Pou Copied.</param>
        /// <returns>
        /// Boolean value indicating whether the copy operation SUCCEEDED or not.
        /// </returns>
        bool CopyPou(IEntityRepositoryService entityRepositoryService, PouEntity pouEntity, Guid deviceId,
            IEntityFactoryService entityFactoryService, out bool isPouCopied);

        /// <summary>
        /// Copies an Object value
        /// </summary>
        /// <param name="entities">The Entities</param>
        /// <param name="value">The Object</param>
        /// <param name="valueId">The Object Value Id</param>
        /// <param name="entityFactoryService">The Entity Factory Service</param>
        void CopyObjectValue(IEntityRepositoryService entities, object value, Guid valueId, IEntityFactoryService entityFactoryService);

        /// <summary>
        /// Copies the ladder entity.
        /// </summary>
        /// <param name="entityRepositoryService">The entity repository service.</param>
        /// <param name="ladderEntity">The ladder entity.</param>
        /// <param name="ladderEntityId">The ladder entity id.</param>
        /// <param name="entityFactoryService">The entity factory service.</param>
        void CopyLadderEntity(IEntityRepositoryService entityRepositoryService, LadderEntity ladderEntity, Guid ladderEntityId, IEntityFactoryService entityFactoryService);

        /// <summary>
        /// Copies the IL entity.
        /// </summary>
        /// <param name="entityRepositoryService">The entity repository service.</param>
        /// <param name="ilEntity">The IL entity.</param>
        /// <param name="ilEntityId">The IL entity id.</param>
        /// <param name="entityFactoryService">The entity factory service.</param>
        void CopyIlEntity(IEntityRepositoryService entityRepositoryService, IlEntity ilEntity, Guid ilEntityId, IEntityFactoryService entityFactoryService);

        /// <summary>
        /// Copies the grafcet entity.
        /// </summary>
        /// <param name="entityRepositoryService">The entity repository service.</param>
        /// <param name="grafcetEntity">The grafcet entity.</param>
        /// <param name="grafcetEntityId">The grafcet entity id.</param>
        /// <param name="entityFactoryService">The entity factory service.</param>
        /// <returns>
        /// Boolean value indicating whether the copy operation SUCCEEDED or not.
        /// </returns>
        bool CopyGrafcetEntity(IEntityRepositoryService entityRepositoryService, GrafcetEntity grafcetEntity,
            Guid grafcetEntityId, IEntityFactoryService entityFactoryService);

        #endregion
    }
}
