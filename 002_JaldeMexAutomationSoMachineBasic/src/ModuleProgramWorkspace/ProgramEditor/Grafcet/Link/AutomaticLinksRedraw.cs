/*
 * Keeps the drawn links of a chart editor routed to match its view models. It mirrors the
 * presenter's Nodes and Links collections into private lists and hooks PropertyChanged on every
 * item, asking the view's diagram links to recompute their route when a node's place or size
 * changes or any property of a link changes. Dispose detaches from the presenter and from every
 * mirrored item.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link
{
    /// <summary>
    /// Reroutes the links of an editor whenever a node moves or resizes, or a link changes
    /// direction, so that the drawn wires follow the presenter's nodes.
    /// </summary>
    public class AutomaticLinksRedraw : IDisposable
    {
        private readonly IGrafcetEditorView _view;
        private readonly GrafcetPresenter _presenter;
        /// <summary>
        /// Copies of the subscribed items, so unhooking still reaches items already removed from
        /// the presenter's collections.
        /// </summary>
        private readonly List<GrafcetNodeViewModel> _nodes = new List<GrafcetNodeViewModel>();
        private readonly List<GrafcetLinkViewModel> _links = new List<GrafcetLinkViewModel>();

        public AutomaticLinksRedraw(IGrafcetEditorView view, GrafcetPresenter presenter)
        {
            _view = view;
            _presenter = presenter;
            _presenter.Nodes.CollectionChanged += OnNodesChanged;
            _presenter.Links.CollectionChanged += OnLinksChanged;
            // The initial Reset calls hook the nodes and links already present at construction.
            OnNodesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            OnLinksChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Dispose()
        {
            // Until Dispose runs, the presenter's collections hold handlers that keep this object
            // alive and rerouting.
            _presenter.Nodes.CollectionChanged -= OnNodesChanged;
            _presenter.Links.CollectionChanged -= OnLinksChanged;
            _nodes.ForEach(n => n.PropertyChanged -= OnNodePropertyChanged);
            _links.ForEach(l => l.PropertyChanged -= OnLinkPropertyChanged);
            _nodes.Clear();
            _links.Clear();
        }

        private void OnNodesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change, whatever its action, unhooks and rehooks the whole collection, so no
            // item is ever hooked twice.
            _nodes.ForEach(n => n.PropertyChanged -= OnNodePropertyChanged);
            _nodes.Clear();
            _nodes.AddRange(_presenter.Nodes);
            _nodes.ForEach(n => n.PropertyChanged += OnNodePropertyChanged);
        }

        private void OnLinksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _links.ForEach(l => l.PropertyChanged -= OnLinkPropertyChanged);
            _links.Clear();
            _links.AddRange(_presenter.Links);
            _links.ForEach(l => l.PropertyChanged += OnLinkPropertyChanged);
        }

        private void OnNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the place and size change a route; Row, Column, IsGhostNode and other changes
            // are ignored.
            if (e.PropertyName == "Location" || e.PropertyName == "Width" || e.PropertyName == "Height")
            {
                // The view returns every link attached to the node, or null when none is drawn.
                IEnumerable<Northwoods.GoXam.Link> links = _view.GetLinkByViewModel((GrafcetNodeViewModel)sender);
                if (links != null)
                {
                    foreach (Northwoods.GoXam.Link link in links)
                    {
                        link.Route.InvalidateRoute();
                    }
                }
            }
        }

        private void OnLinkPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on a link reroutes it, without checking which property changed.
            Northwoods.GoXam.Link link = _view.GetLinkByViewModel((GrafcetLinkViewModel)sender);
            if (link != null)
            {
                link.Route.InvalidateRoute();
            }
        }
    }
}
