/*
 * Creates and caches one view and one view model per view mode, both keyed by the mode's string
 * name. GetView builds a missing view by first calling GetViewModel, so a view and its view model
 * are made together and later calls return the same instances. Every view model receives the
 * application controller given at construction.
 */
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Views;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Cyrofen.MyDVDApp
{
    /// <summary>
    /// ViewManager manages all the views.
    /// </summary>
    public class ViewManager : IViewManager
    {
        private readonly IApplicationController _AppController;

        // cache of all view models
        private Dictionary<string, ViewModelBase> _VMs = new Dictionary<string, ViewModelBase>();

        // cache of all views
        private Dictionary<string, UserControl> _Views = new Dictionary<string, UserControl>();

        public ViewManager(IApplicationController appController)
        {
            _AppController = appController;
        }

        /// <summary>
        /// Gets the specific view that corresponds to the view mode.
        /// </summary>
        public object GetView(ViewMode mode)
        {
            UserControl view = null;

            // A hit returns the instance built by an earlier call, so each mode is only ever
            // constructed once.
            if (_Views.ContainsKey(mode.ToString()))
            {
                _Views.TryGetValue(mode.ToString(), out view);
            }
            else
            {
                // The view takes the cached view model of the same mode, so GetView and
                // GetViewModel share one instance.
                if (ViewMode.MagicDVD == mode)
                    view = new MagicDVDMakerView(GetViewModel(mode) as MagicDVDMakerViewModel);
                else if (ViewMode.AdvancedDVDMaker == mode)
                    view = new AdvancedDVDMakerView(GetViewModel(mode) as AdvancedDVDMakerViewModel);

                // Modes other than Magic and Advanced leave view null; nothing is cached and null
                // is returned.
                if (view != null)
                    _Views.Add(mode.ToString(), view);
            }

            return view;
        }

        /// <summary>
        /// Gets the specific view model that corresponds to the view mode.
        /// </summary>
        public ViewModelBase GetViewModel(ViewMode mode)
        {
            ViewModelBase viewModel = null;

            if (_VMs.ContainsKey(mode.ToString()))
            {
                _VMs.TryGetValue(mode.ToString(), out viewModel);
            }
            else
            {
                if (ViewMode.MagicDVD == mode)
                    viewModel = new MagicDVDMakerViewModel(_AppController);
                else if (ViewMode.AdvancedDVDMaker == mode)
                    viewModel = new AdvancedDVDMakerViewModel(_AppController);

                // Unknown modes are not cached, so each call for them returns null again.
                if (viewModel != null)
                    _VMs.Add(mode.ToString(), viewModel);
            }

            return viewModel;
        }
    }
}
