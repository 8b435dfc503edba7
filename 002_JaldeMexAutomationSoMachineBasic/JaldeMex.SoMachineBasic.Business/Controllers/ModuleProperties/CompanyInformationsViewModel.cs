/*
 * Edits the project's company name and address. Load copies both values from ProjectInformations
 * and clears IsModified. Apply writes the backing fields into the same ProjectInformations object.
 * The controller calls Apply only after every protection check has passed.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    public class CompanyInformationsViewModel : PropertiesViewModel
    {
        private string _company;
        private string _companyAddress;

        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                Changed("Company");
            }
        }

        public string CompanyAddress
        {
            get { return _companyAddress; }
            set
            {
                _companyAddress = value;
                Changed("CompanyAddress");
            }
        }

        public override void Load(GlobalProperties properties)
        {
            Company = properties.ProjectInformations.Company;
            CompanyAddress = properties.ProjectInformations.CompanyAddress;
            IsModified = false;
        }

        public void Apply(GlobalProperties properties)
        {
            // Apply writes the fields straight into the entity and raises no change notification.
            properties.ProjectInformations.Company = _company;
            properties.ProjectInformations.CompanyAddress = _companyAddress;
        }
    }
}
