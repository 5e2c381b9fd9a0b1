/*
 * Keeps a grid of movie slots in step with the project's title list. New titles fill the slot at a
 * candidate index and move it forward, deleted titles are removed and move it back, and a further
 * row of empty slots is appended whenever the last slot gets filled. The grid changes through the
 * project manager's title-changed event, handled here by action name, and through the add, delete
 * and replace methods, which call the project manager and set IsTitleListChanged.
 * PrepareProjectForBurnOrPreviewOr2AdvancedMode reads that flag, hands the used slots in grid
 * order back to the project manager and clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Interfaces;
using Microsoft.WindowsAPICodePack.Shell;


namespace Cyrofen.MyDVDApp.ViewModels
{
    public class DraggableMovieListControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Builds the first row of empty slots before subscribing, so an add event always finds a
        /// slot at index 0. Field initializers run before this body, so the row length is already 5
        /// here.
        /// </summary>
        public DraggableMovieListControlViewModel(IApplicationController appcontroller)
            : base(appcontroller)
        {
            _MovieContainerList = new System.Collections.ObjectModel.ObservableCollection<MovieContainerViewModel>();
            
            PrepareNewMovieContainers();

            SetupNotifications(true);
            IsTitleListChanged = false;//start as framework object, so eliminate self desire
        }

        private const uint MIN_MOVIE_NUMBER = 5;
        /// <summary>
        /// Number of slots appended per row. Setting it doesn't resize the existing grid; it only
        /// changes rows appended later, and 0 makes PrepareNewMovieContainers append nothing.
        /// </summary>
        public uint MovieContainerCountInLine
        {
            get
            {
                return _MovieContainerCountInLine;
            }
            set
            {
                _MovieContainerCountInLine = value;
            }
        }

        /// <summary>
        /// Pass false to unsubscribe. Removal works because delegates with the same target and
        /// method compare equal, so the newly built handler matches the one that was added.
        /// </summary>
        public void SetupNotifications(bool bAttach = true)
        {
            if (bAttach)
                DVDProjectManager.Inst.UEDVDTitleChangedEvent += new EventHandler<TitleChangedEventArgs>(Inst_UEDVDTitleChangedEvent);
            else
                DVDProjectManager.Inst.UEDVDTitleChangedEvent -= new EventHandler<TitleChangedEventArgs>(Inst_UEDVDTitleChangedEvent);
        }

        /// <summary>
        /// Dispatches on the action string: "add" fills slots, "delete" removes the slot holding
        /// the title's ID, and "refresh" swaps in the updated title object; any other action is
        /// ignored.
        /// </summary>
        void Inst_UEDVDTitleChangedEvent(object sender, TitleChangedEventArgs e)
        {
            if (e.ChangedAction == "add")
            {
                string titlename = e.NewValue;

                if (_CandidateMovieContainerIdx < _MovieContainerList.Count)
                {
                    if (e.Titles != null)
                    {
                        // Fills consecutive slots, one per title. A row is appended whenever the
                        // last slot is filled, so the index never runs past the end inside the
                        // loop. Example with 5 slots, index 3 and three titles: slot 3 is filled
                        // and the index becomes 4; slot 4 is the last, so 5 slots are added (10 in
                        // all) and the index becomes 5; slot 5 is filled and the index becomes 6.
                        for (int i = 0; i < e.Titles.Count; i++ )
                        {
                            _MovieContainerList[_CandidateMovieContainerIdx].TitleObject = e.Titles[i];
                            _MovieContainerList[_CandidateMovieContainerIdx].NotUsed = false;
                            if (_CandidateMovieContainerIdx == _MovieContainerList.Count - 1)
                                PrepareNewMovieContainers();
                            _CandidateMovieContainerIdx++;
                        }
                        // The loop already advanced the index once per title, and falling through
                        // would advance it once more.
                        return;
                    }
                    else
                    {
                        // Single-title case: the same fill and row-append rule applies, and the
                        // index is advanced once below.
                        _MovieContainerList[_CandidateMovieContainerIdx].TitleObject = e.TitleObject;
                        if (_CandidateMovieContainerIdx == _MovieContainerList.Count - 1)
                            PrepareNewMovieContainers();
                        _MovieContainerList[_CandidateMovieContainerIdx].NotUsed = false;
                    }
                }
                else
                    _MovieContainerList.Add(new MovieContainerViewModel(null));

                _CandidateMovieContainerIdx++;
            }
            else if (e.ChangedAction == "delete")
            {
                // Looks up the slot by the title's ID and skips null entries.
                MovieContainerViewModel mi = _MovieContainerList.FirstOrDefault((p) =>
                {
                    if (p != null)
                    {
                        if (p.TitleID == e.TitleObject.ID)
                            return true;
                    }
                    return false;
                });
                if (mi != null)
                {
                    _MovieContainerList.Remove(mi);
                    // Moves the index back one so that it still counts the filled slots, and
                    // clamps it at 0 when the last title goes.
                    _CandidateMovieContainerIdx--;
                    if (_CandidateMovieContainerIdx < 0)
                    {
                        _CandidateMovieContainerIdx = 0;//Title list is empty
                    }
                }
            }
            else if (e.ChangedAction == "refresh")
            {
                MovieContainerViewModel mi = _MovieContainerList.FirstOrDefault((p) =>
                {
                    if (p != null)
                    {
                        if (p.TitleID == e.TitleObject.ID)
                            return true;
                    }
                    return false;
                });
                if (mi != null)
                {
                    // Refresh keeps the slot's position and only replaces the object it shows.
                    mi.TitleObject = e.TitleObject;
                }
            }
        }


        /// <summary>
        /// Shows the wait cursor while the project manager adds the files; this method doesn't
        /// touch the slots itself. A title-limit exception is shown in a message box titled with
        /// the AppTitle resource. Any other exception still restores the arrow cursor in finally
        /// before it propagates.
        /// </summary>
        public async Task AddTitles(List<String> titleFiles)//when add some titles into title list
        {
            try
            {
                _AppController.GetAppWnd().Cursor = Cursors.Wait;

                //Add selected titles as an action at backengine.
                await DVDProjectManager.Inst.AddTitlesToProjectFromMagicAsync(titleFiles);

                // This is only reached when the add completes, so a rejected add leaves the flag
                // and the project's changed state as they were.
                IsTitleListChanged = true;
                DVDProjectManager.Inst.SetProjectChanged();//for undo/redo operation on magic behavior
            }
            catch (UETitlesReachLimitedException e)
            {
                string strTitle = GetStringResourceFromApplicationController("AppTitle");
                MessageBox.Show(e.Message, strTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                _AppController.GetAppWnd().Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// True when the name equals the default title resource for the project type. AVCHD and
        /// Blu-ray each have their own resource, and every other type uses the DVD one.
        /// </summary>
        private bool IsDefaultDiscVolume(string strDiscVolume)
        {
            bool bIsDefaultDiscVolume = true;

            string strCompValue = string.Empty;
            switch(DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.AVCHDProject:
                    strCompValue = _AppController.GetStringResource("Default_AVCHD_Title");
                    break;
                case MyDVDProjectType.BlurayProject:
                    strCompValue = _AppController.GetStringResource("Default_BD_Title");
                    break;
                default:
                    strCompValue = _AppController.GetStringResource("Default_DVD_Title");
                    break;
            }
            bIsDefaultDiscVolume = (strCompValue == strDiscVolume);

            return bIsDefaultDiscVolume;
        }

        /// <summary>
        /// Hands the current grid to the project manager, but only when the title list changed
        /// since the last call. The second argument is false only for nMode 3; the default of 1, or
        /// any other value, passes true.
        /// </summary>
        public void PrepareProjectForBurnOrPreviewOr2AdvancedMode(int nMode = 1)//burn action will be final action and trigger projectmanager to do some process, so ...
        {
            DSProjectData.IDSProjectData pObj = DVDProjectManager.Inst.ProjectDataObj as DSProjectData.IDSProjectData;

            string discVolume = " ";
            if (pObj != null && !IsDefaultDiscVolume(pObj.VolumeName))
                    discVolume = pObj.VolumeName;

            if (string.IsNullOrEmpty(discVolume))
                discVolume = " ";

            // The root menu title is cleared on every call, even when the title list is unchanged.
            DVDProjectManager.Inst.RenameRootMenuNodeTitle(String.Empty);

            if (IsTitleListChanged == true)
            {
                List<KeyValuePair<int, string>> curProperTitleList = new List<KeyValuePair<int, string>>();
                // Only used slots are sent, in grid order, as (TitleID, TitleDisplayName) pairs.
                var titles = this._MovieContainerList.Where((p) => p.NotUsed == false).Select(p => new { TitleId = p.TitleID, TitleName = p.TitleDisplayName });
                if (titles != null)
                {
                    foreach (var title in titles)
                    {
                        curProperTitleList.Add(new KeyValuePair<int, string>(title.TitleId, title.TitleName));
                    }

                    DVDProjectManager.Inst.PrepareProjectFromMagic(curProperTitleList, (nMode != 3));
                }

                // Cleared after preparing, so repeated calls with no edits in between don't
                // rebuild the project.
                IsTitleListChanged = false;
            }
        }

        /// <summary>
        /// True only for the slot at the candidate index while it is still unused, which is the
        /// next slot to fill. Objects of other types return false, and so do slots not in the list,
        /// because IndexOf gives -1.
        /// </summary>
        public bool ShouldMovieContainerHighlighted(object vm)
        {
            if (vm is MovieContainerViewModel)
            {
                MovieContainerViewModel mvm = vm as MovieContainerViewModel;
                int nIdx = _MovieContainerList.IndexOf(mvm);
                if (nIdx == _CandidateMovieContainerIdx && mvm.NotUsed == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only used slots in this grid are deleted. The slot is removed, the index is moved back
        /// and an empty slot is appended, so the slot count stays the same and the remaining titles
        /// close up. Example: with 10 slots, 6 filled and index 6, deleting slot 2 leaves slots 0
        /// to 4 filled, index 5 and still 10 slots.
        /// </summary>
        public async Task DeleteTitleFromTitleList(MovieContainerViewModel title)//when delete a title from title list
        {//remove target track, delete target instance(menu instance and we will have spin instance) from backengine by UID
            if (title != null && _MovieContainerList.Contains(title) == true) // default not used...
            {
                if (title.NotUsed != true)
                {
                    await DVDProjectManager.Inst.RemoveTitleFromProjectAsync(title.TitleID);//If track id is wrong, it will remain in backengine. We hope not going to happen.

                    _MovieContainerList.Remove(title);
                    if (_CandidateMovieContainerIdx > 0)
                    {
                        _CandidateMovieContainerIdx--;
                    }

                    _MovieContainerList.Add(new MovieContainerViewModel(null));

                    IsTitleListChanged = true;
                    DVDProjectManager.Inst.SetProjectChanged();//for undo/redo operation on magic behavior
                }
            }
        }

        public async Task ReplaceTitleForItem(MovieContainerViewModel oldTitle, string titleFile)
        {
            if (oldTitle != null && System.IO.File.Exists(titleFile))
            {
                try
                {
                    // Read before the slot's title object is replaced, so the removal below
                    // targets the old title.
                    int oldTitleId = oldTitle.TitleID;
                    // The new title is added before the old one is removed, and the slot keeps its
                    // grid position.
                    IUEDVDTitle newTitle = await DVDProjectManager.Inst.AddTitleToProjectOnlyAsync(titleFile);
                    if (newTitle != null)
                    {
                        oldTitle.TitleObject = newTitle;
                        IsTitleListChanged = true;
                        await DVDProjectManager.Inst.RemoveTitleFromProjectAsync(oldTitleId);
                        DVDProjectManager.Inst.SetProjectChanged();//for undo/redo operation on magic behavior
                    }
                }
                catch (UEInstallQuickTimePlayerException)
                {

                }
            }
        }

        /// <summary>
        /// Appends one row of MovieContainerCountInLine empty slots, each built with the app
        /// controller.
        /// </summary>
        private void PrepareNewMovieContainers()
        {
            for (int i = 0; i < _MovieContainerCountInLine; i++)
                _MovieContainerList.Add(new MovieContainerViewModel(_AppController));
        }

        /// <summary>
        /// Resets the filled slots, which are those before the candidate index, then appends
        /// another row and returns the index to 0. Existing slots are kept, so the grid grows by
        /// one row on each call.
        /// </summary>
        public void Reset()
        {//reset all movieinfo
            for (int i = 0; i < _CandidateMovieContainerIdx; i++)
                MovieContainerList[i].Reset();

            PrepareNewMovieContainers();

            _CandidateMovieContainerIdx = 0;
        }

        public System.Collections.ObjectModel.ObservableCollection<MovieContainerViewModel> MovieContainerList
        {
            get
            {
                return _MovieContainerList;
            }
            set
            {
                _MovieContainerList = value;
                OnPropertyChanged("MovieContainerList");
            }
        }

        /// <summary>
        /// Set by add, delete and replace, and cleared by the constructor and by
        /// PrepareProjectForBurnOrPreviewOr2AdvancedMode, which only rebuilds the project when it
        /// is true.
        /// </summary>
        public bool IsTitleListChanged { get; set; }

        private System.Collections.ObjectModel.ObservableCollection<MovieContainerViewModel> _MovieContainerList = null;

        private uint _MovieContainerCountInLine = MIN_MOVIE_NUMBER;
        /// <summary>
        /// Index of the next slot to fill; the used slots sit before it.
        /// </summary>
        private int _CandidateMovieContainerIdx = 0;

    }
}
