/*
 * Shared front end for the page tree-item factories. Each public operation checks its argument and
 * the page's template type, then hands off to an abstract step that a subclass implements for one
 * TemplateType. The subclass fixes that type by overriding SetPageType, which the base constructor
 * calls, so PageType is set before any Create, CheckNode or RepairNode call compares against it.
 * CheckNodeAndRepair chains the check and the repair for callers that only need a node brought to
 * the expected shape.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    using System;

    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

    internal abstract class DisplayPageTreeItemFactoryBase : IDisplayPageTreeItemViewModelFactory
    {
        protected DisplayPageTreeItemFactoryBase()
        {
            this.SetPageType();
        }
       
        public TemplateType PageType { get; protected set; }

        public virtual DisplayTreeItemViewModel Create(DisplayPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // A page of another template type throws InvalidOperationException instead of
            // producing a node, so callers must pick the factory whose PageType matches
            // page.TemplateId.
            if (page.TemplateId != this.PageType)
            {
                throw new InvalidOperationException();
            }

            return this.CreateInternal(page);
        }

        public bool CheckNode(DisplayTreeItemViewModel node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A node without a page can't be matched to a template type, so it is rejected before
            // the subclass sees it; RepairNode applies the same three checks.
            if (node.Page == null)
            {
                throw new InvalidOperationException();
            }

            if (node.Page.TemplateId != this.PageType)
            {
                throw new InvalidOperationException();
            }

            return this.CheckNodeInternal(node);
        }

        public void RepairNode(DisplayTreeItemViewModel node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            if (node.Page == null)
            {
                throw new InvalidOperationException();
            }

            if (node.Page.TemplateId != this.PageType)
            {
                throw new InvalidOperationException();
            }

            this.RepairNodeInternal(node);
        }

        public void CheckNodeAndRepair(DisplayTreeItemViewModel node)
        {
            // The repair runs only when the check fails. The argument checks therefore run in both
            // calls, and any exception they raise propagates unchanged.
            if (!this.CheckNode(node))
            {
                this.RepairNode(node);
            }
        }

        protected abstract void SetPageType();

        protected abstract DisplayTreeItemViewModel CreateInternal(DisplayPage page);

        protected abstract bool CheckNodeInternal(DisplayTreeItemViewModel node);

        protected abstract void RepairNodeInternal(DisplayTreeItemViewModel node);
    }
}
