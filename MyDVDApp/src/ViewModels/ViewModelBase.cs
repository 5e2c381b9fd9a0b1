/*
 * Gives view models one shared application controller, set once by each subclass through the
 * constructor, and a helper that looks up string resources through it.
 */
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public abstract class ViewModelBase : BindableBase
    {
        protected readonly IApplicationController _AppController = null;

        protected ViewModelBase(IApplicationController appController)
        {
            _AppController = appController;
        }

        #region Properties

        public string GetStringResourceFromApplicationController(string strStringKey)
        {
            // With a null controller this returns an empty string instead of throwing.
            if (_AppController != null)
            {
                return _AppController.GetStringResource(strStringKey);
            }
            else
                return string.Empty;
        }
        #endregion
    }
}
