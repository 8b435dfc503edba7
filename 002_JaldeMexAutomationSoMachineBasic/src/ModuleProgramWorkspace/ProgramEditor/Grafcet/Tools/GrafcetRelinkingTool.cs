/*
 * Relinking tool for the Grafcet diagram that marks every node while a link end is being dragged
 * and rejects links between incompatible Grafcet element types. Starting the tool sets each node's
 * Tag to true before the base tool runs. Stopping it sets them back to false after the base tool
 * finishes. IsValidLink first defers to the base checks, then applies a source-to-target type
 * table.
 */
using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
	public class GrafcetRelinkingTool : RelinkingTool
	{
		/// <summary>
		/// Deactivates the tool.
		/// </summary>
		public override void DoDeactivate()
		{
			base.DoDeactivate();
		}

		/// <summary>
		/// Starts the tool.
		/// </summary>
		public override void DoStart()
		{
			// Tags are set before the base start, so every node already carries the true flag when
			// the relink drag begins.
			SetAllNodesPortsVisible(true);
			base.DoStart();
		}

		/// <summary>
		/// Stops the tool.
		/// </summary>
		public override void DoStop()
		{
			// The flag is cleared only after the base stop has done its own work, so it stays true
			// for the whole relink.
			base.DoStop();
			SetAllNodesPortsVisible(false);
		}

		private void SetAllNodesPortsVisible(bool visibility)
		{
			// Walks every node of the diagram and stores the flag in its Tag; nothing else on the
			// node changes.
			foreach (var node in Diagram.Nodes)
			{
				node.Tag = visibility;
			}
		}

		/// <summary>
		/// Checks that the link connects compatible Grafcet element types.
		/// </summary>
		/// <param name="fromnode"></param>
		/// <param name="fromport"></param>
		/// <param name="tonode"></param>
		/// <param name="toport"></param>
		/// <returns></returns>
		public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
		{
			if (!base.IsValidLink(fromnode, fromport, tonode, toport))
				return false;

			var fromGrafcetNodeViewModel = fromnode.Data as GrafcetNodeViewModel;
			var toGrafcetNodeViewModel = tonode.Data as GrafcetNodeViewModel;

			// If either node's data is not a Grafcet node view model, the type table is skipped
			// and the link is accepted once the base check has passed.
			if (fromGrafcetNodeViewModel != null && toGrafcetNodeViewModel != null)
			{
				// A Step may link to a Job or Step, a Job only to a Step, and Convergence,
				// Divergence, JumpTarget and SkipLoop to a Job or Step. For example, Job to Job
				// returns false. Source types not listed here get no extra rule.
				switch (fromGrafcetNodeViewModel.GrafcetElementType)
				{
					case GrafcetElementType.Step:
						if ((toGrafcetNodeViewModel.GrafcetElementType != GrafcetElementType.Job) && (toGrafcetNodeViewModel.GrafcetElementType != GrafcetElementType.Step))
							return false;
						break;
					case GrafcetElementType.Job:
						if(toGrafcetNodeViewModel.GrafcetElementType != GrafcetElementType.Step) 
							return false;
						break;
					case GrafcetElementType.Convergence:
					case GrafcetElementType.Divergence:
					case GrafcetElementType.JumpTarget:
					case GrafcetElementType.SkipLoop:
						if((toGrafcetNodeViewModel.GrafcetElementType != GrafcetElementType.Job) && (toGrafcetNodeViewModel.GrafcetElementType != GrafcetElementType.Step))
							return false;
						break;
				}
			}

			return true;
		}

		private bool IsEqualToSelectedLinkDestination(Node toNode, string toPortId)
		{
			return toNode.Equals(Diagram.SelectedLink.ToNode) && toPortId == Diagram.SelectedLink.ToPortId;
		}

		private bool IsEqualToSelectedLinkOrigin(Node fromNode, string fromPortId)
		{
			return fromNode.Equals(Diagram.SelectedLink.FromNode) && fromPortId == Diagram.SelectedLink.FromPortId;
		}
	}
}
