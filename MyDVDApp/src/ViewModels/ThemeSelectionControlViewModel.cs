/*
 * Holds the state behind a theme picker: a view of themes, the chosen theme item, a list of
 * string-keyed menu styles and the chosen style. Each setter stores its value through the base
 * class's SetProperty under the property's name. The theme and menu style setters then also call
 * their event subscribers, ThemeSelectedEvent or UEMenuStyleChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.XPath;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class ThemeSelectionControlViewModel : ViewModelBase
    {
        public delegate void ThemeSelectedEventHandler(string themePath);
 
        public ThemeSelectionControlViewModel(IApplicationController appcontroller)
            : base(appcontroller)
        {
        }

        #region Properties

        private ICollectionView _ThemeList;
        public ICollectionView ThemeList
        {
            get { return _ThemeList; }
            set
            {
                SetProperty(ref this._ThemeList, value, "ThemeList");
            }

        }
        private UEDVDThemeItem _SelectedThemeItem;
        public UEDVDThemeItem SelectedThemeItem
        {
            get
            {
                return _SelectedThemeItem;
            }

            set
            {
                // A null assignment is ignored, so this setter cannot clear the selection once one
                // is made.
                if (value == null)
                    return;
                // An item counts as new only when its ThemeTitle differs by CompareTo, so another
                // item with the same title is neither stored nor announced.
                if (_SelectedThemeItem == null || (_SelectedThemeItem.ThemeTitle.CompareTo(value.ThemeTitle)!=0))
                {
                    SetProperty(ref this._SelectedThemeItem, value, "SelectedThemeItem");
                    if (ThemeSelectedEvent != null && (value != null))
                    {
                        // Subscribers get the item's ThemeStyleName, not the title compared above.
                        ThemeSelectedEvent(value.ThemeStyleName);

                    }
                }
            }
        }
        public event ThemeSelectedEventHandler ThemeSelectedEvent;
        private ObservableCollection<KeyValuePair<string, UEMenuStyle>> _MenuStyleList;
        public ObservableCollection<KeyValuePair<string, UEMenuStyle>> MenuStyleList
        {
            get { return _MenuStyleList; }
            set { SetProperty(ref this._MenuStyleList, value, "MenuStyleList"); }
        }
        private UEMenuStyle _SelectedMenutStyleValue;
        public UEMenuStyle SelectedMenutStyleValue
        {
            get { return _SelectedMenutStyleValue; }
            set
            {
                // This setter does no comparison and no null check, so UEMenuStyleChanged is
                // raised on every assignment, including null or a repeat.
                SetProperty(ref this._SelectedMenutStyleValue, value, "SelectedMenutStyleValue");
                if (UEMenuStyleChanged != null)
                {
                    UEMenuStyleChanged(value);
                }
            }
        }
        public event Action<UEMenuStyle> UEMenuStyleChanged;

        #endregion
    }
}
