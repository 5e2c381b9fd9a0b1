/*
 * Drives a chapter-marking dialog or pane: a graph manager plays and seeks the video preview, and
 * an ordered list of ChapterInfo entries mirrors the chapter markers of a production object. The
 * video is set up in one of two ways. Either a supplied graph is set up one second after
 * SetHandle, or Init creates a graph and a later SetProduction attaches the production. Graph
 * position events move a 0–100 slider and select chapters near the playhead. Chapters are loaded
 * from the production's IMarker on a background thread, with list changes marshalled to the
 * dispatcher. ApplyChapters writes additions and removals back as markers, saves thumbnails and
 * then calls the finished-editing callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Interfaces;
using DSChapterDetectDialogLib;
using GraphBuilderLib;
using SbdDataLib;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class ChapterDetWindowViewModel : ViewModelBase
    {
        #region nested types
        /// <summary>
        /// Values are cast to uint as the first argument of _GraphMgr.Seek; SEEKPOS is the first
        /// member and so equals 0, which is the value passed by the Seek(0, seconds) calls
        /// elsewhere in this class.
        /// </summary>
        private enum SeekCommand
        {
            SEEKPOS, SEEKBEGIN, SEEKPREV, SEEKNEXT, SEEKEND, SEEKTIME
        }

        /// <summary>
        /// One row of the chapter list: start time in seconds, thumbnail, selection and soft-delete
        /// flags, and the marker identifier, which stays -1 until ApplyChapters saves the chapter
        /// as a marker.
        /// </summary>
        public class ChapterInfo : ViewModelBase
        {
            /// <summary>
            /// Read by MarkerPosition for the parent's slider length and video duration.
            /// </summary>
            private ChapterDetWindowViewModel _Parent = null;
            private Double _StartPosition;
            /// <summary>
            /// Soft delete for chapters that already have a marker; ApplyChapters calls
            /// MarkerRemove for these, while unsaved chapters are taken out of the list directly.
            /// </summary>
            private Boolean _IsDeleted = false;
            public Boolean IsDeleted
            {
                get { return _IsDeleted; }
                set
                {
                    _IsDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }

            /// <summary>
            /// The setter raises no change notification, and AddChapter relies on this value to
            /// keep the list sorted, so changing it after insertion leaves the order stale.
            /// </summary>
            public double StartPosition
            {
                get { return _StartPosition; }
                set { _StartPosition = value; }
            }

            /// <summary>
            /// Left offset of the marker on the slider: the start's fraction of the duration times
            /// (slider length minus 10). Example: length 510, duration 100 s, start 25 s gives
            /// 127.5 - 2.5 = 125.
            /// </summary>
            public Thickness MarkerPosition
            {
                get
                {
                    double preciseOffset =
                        _Parent.SliderControllerLength * StartPosition / _Parent._VideoDuration -
                        10 * StartPosition / _Parent._VideoDuration;
                    Thickness markerPosition = new Thickness(preciseOffset, 0, 0, 0);
                    return markerPosition;
                }
            }

            /// <summary>
            /// True only for a start below Double.Epsilon, i.e. the 0.0 s "movie start" entry that
            /// InitChapterList adds first.
            /// </summary>
            public bool IsFirstChapter
            {
                get { return StartPosition < Double.Epsilon; }
            }

            /// <summary>
            /// The first chapter shows a resource string; every other chapter shows its start as
            /// hh:mm:ss:cc via FormatSeconds.
            /// </summary>
            public string StartPositionDesp
            {
                get
                {
                    if (IsFirstChapter)
                        return _AppController.GetStringResource("ChapterDet_MovieStart_Label");
                    else
                        return ChapterDetWindowViewModel.FormatSeconds(StartPosition);
                }
            }

            private ImageSource _Thumbnail;
            public ImageSource Thumbnail
            {
                get { return _Thumbnail; }
                set { _Thumbnail = value; }
            }

            private Boolean _IsSelected = false;
            /// <summary>
            /// The setter also raises ThumbnailBorderThickness so the thumbnail border switches
            /// between 2 and 0.
            /// </summary>
            public Boolean IsSelected
            {
                get { return _IsSelected; }
                set
                {
                    _IsSelected = value;
                    OnPropertyChanged("IsSelected");
                    OnPropertyChanged("ThumbnailBorderThickness");
                }
            }

            public Thickness ThumbnailBorderThickness
            {
                get { return new Thickness(IsSelected ? 2 : 0); }
            }

            /// <summary>
            /// id defaults to -1, the DEFAULT_CHAPTER_ID value that marks a chapter with no marker
            /// yet.
            /// </summary>
            public ChapterInfo(ChapterDetWindowViewModel parent, IApplicationController ac, Double startPos, ImageSource thumbnail, long id = -1) : base(ac)
            {
                _Parent = parent;
                StartPosition = startPos;
                Thumbnail = thumbnail;
                Identifier = id;
            }

            private long _Identifier;
            public long Identifier
            {
                get { return _Identifier; }
                set { _Identifier = value; }
            }

            /// <summary>
            /// Called when the slider length changes so bindings re-read MarkerPosition.
            /// </summary>
            public void RefreshMarker()
            {
                OnPropertyChanged("MarkerPosition");
            }
        }
        #endregion // nested types

        #region members
        /// <summary>
        /// Identifier of a chapter that has not yet been written as a marker; ApplyChapters
        /// replaces it with the id returned by MarkerAdd.
        /// </summary>
        private const long DEFAULT_CHAPTER_ID = -1;
        private const uint MAX_MARKERS = 99;
        /// <summary>
        /// ApplyChapters does not save a new head chapter that starts closer to 0 than this many
        /// seconds.
        /// </summary>
        private const uint MIN_TIME_PROXIMITY = 5;
        private const uint MIN_TIME_PROXIMITY_FIRST = 0;
        /// <summary>
        /// HandleCloseIssue rejects a chapter whose start plus this many seconds passes the video
        /// end.
        /// </summary>
        private const uint MIN_TIME_PROXIMITY_LAST = 15;
        /// <summary>
        /// Two chapters less than this many seconds apart count as too close in HandleCloseIssue.
        /// </summary>
        private const uint MIN_TIME_DIFF = 5;
        /// <summary>
        /// Cap on non-deleted chapters checked by AddChapterCommand.
        /// </summary>
        private const int MAX_CHAPTER_NUM = 99;
        /// <summary>
        /// Either passed to the three-argument constructor or created in Init; its
        /// NotifyGraphPosition event feeds the slider and the selection.
        /// </summary>
        private VCEGraphManager _GraphMgr;
        /// <summary>
        /// Handed to the graph and cast to IMarker to read and write chapter markers.
        /// </summary>
        private object _Production = null;
        private IntPtr _ParentWndHwnd = IntPtr.Zero;
        private bool _IsInitCompleted = false;
        /// <summary>
        /// Kept from the first SetProduction call that supplies one, and invoked at the end of a
        /// non-cancel ApplyChapters.
        /// </summary>
        private DVDProjectManager.ChapterEditingFinishedEventHandler _FinishedEditingCallback;
        private int _DsTitleButtonID = 0; // the DISC title SBE ID of current editing title, will be used to manipulate the chapters of current title
        private Action _DoneHandler;  // the function pointer to destory the sheet window
        private int _PreviewWidth = 0;
        private int _PreviewHeight = 0;
        /// <summary>
        /// Starts true; PlayCommand toggles it after each play or pause call.
        /// </summary>
        private bool _IsPaused = true;
        /// <summary>
        /// Duration is end minus start as reported by GetGraphStartEndPos; chapter times and slider
        /// conversions are measured against it.
        /// </summary>
        private Double _VideoDuration = 0;
        private Double _VideoStartPositon = 0;
        private Double _VideoEndPosition = 0;
        /// <summary>
        /// Auto-detect interval, split into minutes and seconds; the default is 0 min 5 s.
        /// </summary>
        private int _IntervalMin = 0;
        private int _IntervalSec = 5;
        private bool _IsSpinnerVisible = false;
        private ObservableCollection<ChapterInfo> _ChapterInfoList = new ObservableCollection<ChapterInfo>();
        private Boolean _EnablePlusMinBtn = true;
        private Boolean _EnableMinusMinBtn = true;
        private Boolean _EnablePlusSecBtn = true;
        private Boolean _EnableMinusSecBtn = true;
        private Boolean _IsAutoDetectRunning = false;
        /// <summary>
        /// Stays true until the InitChapterList worker has finished adding chapters.
        /// </summary>
        private Boolean _FixedSliderPos = true;
        private Boolean _ToggleChapterEditingCommand = false;
        /// <summary>
        /// Slider width in pixels, set by the view; used for marker offsets and for the playhead
        /// selection tolerance.
        /// </summary>
        private Double _SliderControllerLength = 0;
        /// <summary>
        /// Extracts the per-chapter thumbnail images and saves chapter snapshots.
        /// </summary>
        private ChapterDetectionDlg _ChapterDetectHelper = new ChapterDetectionDlg();
        /// <summary>
        /// Slider value in the MinSliderValue..MaxSliderValue range, i.e. 0 to 100.
        /// </summary>
        private Double _CurrentSliderPosition;
        /// <summary>
        /// One-shot timer: OnDelayInit stops it on its first tick.
        /// </summary>
        private DispatcherTimer delayTimer;
        #endregion // members

        #region constructor
        /// <summary>
        /// Leaves the graph unset; Init creates one.
        /// </summary>
        public ChapterDetWindowViewModel(IApplicationController ac)
            : base(ac)
        {
        }

        /// <summary>
        /// The graph object must be a VCEGraphManager or the cast throws; the spinner stays up
        /// until the InitChapterList worker hides it.
        /// </summary>
        public ChapterDetWindowViewModel(IApplicationController ac, object production, object graphMgr)
            : base(ac)
        {
            _GraphMgr = (VCEGraphManager)graphMgr;
            _GraphMgr.NotifyGraphPosition += NotifyGraphPositionEventHandler;
            _Production = production;
            IsSpinnerVisible = true;
        }
        #endregion // constructor

        #region initialization
        /// <summary>
        /// Stores the host window handle and defers graph setup by one second; the DispatcherTimer
        /// tick runs OnDelayInit on the dispatcher thread.
        /// </summary>
        public void SetHandle(IntPtr handle)
        {
            _ParentWndHwnd = handle;
            this.delayTimer = new DispatcherTimer();
            this.delayTimer.Interval = new TimeSpan(0, 0, 1);
            this.delayTimer.Tick += OnDelayInit;
            this.delayTimer.Start();
        }

        /// <summary>
        /// The production must be attached and previewed before GetGraphStartEndPos, and the
        /// duration must be known before InitChapterList, since HandleCloseIssue and MarkerPosition
        /// divide or compare by it.
        /// </summary>
        private void OnDelayInit(object sender, EventArgs e)
        {
            delayTimer.Stop();
            _GraphMgr.SetProduction(_Production, 0, 0);
            _GraphMgr.SetParentWindowEx((int)_ParentWndHwnd);
            _GraphMgr.Preview(0);

            _GraphMgr.GetGraphStartEndPos(out _VideoStartPositon, out _VideoEndPosition);
            _VideoDuration = _VideoEndPosition - _VideoStartPositon;

            // Set before raising VideoDuration so the getter formats the real duration instead of
            // 0.
            _IsInitCompleted = true;

            OnPropertyChanged("VideoDuration");

            InitChapterList();
        }

        // the embedded chapter pane: the graph is made here and given its production by SetProduction
        public void Init(IntPtr handle)
        {
            // Marks init as complete without any production; the next SetProduction with a new
            // title id then builds the preview and the chapter list.
            _ParentWndHwnd = handle;
            _GraphMgr = new VCEGraphManagerClass();
            _GraphMgr.NotifyGraphPosition += NotifyGraphPositionEventHandler;
            _GraphMgr.SetParentWindowEx((int)_ParentWndHwnd);
            _IsInitCompleted = true;
        }

        /// <summary>
        /// Unsubscribes first, so no position events arrive while Reset stops the graph and
        /// detaches the production.
        /// </summary>
        public void Deinit()
        {
            _GraphMgr.NotifyGraphPosition -= NotifyGraphPositionEventHandler; // the dialog's graph is the shared one
            Reset();
        }
        #endregion // initialization

        #region commonds
        private DelegateCommand _CancelCommand;
        /// <summary>
        /// Cancel skips the work in ApplyChapters, but add, remove and auto-detect have each
        /// already called ApplyChapters(false) for their own changes.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new DelegateCommand(() =>
                    {
                        CloseDialog(true);
                    }));
            }
        }

        private DelegateCommand _DoneCommand;
        public ICommand DoneCommand
        {
            get
            {
                return _DoneCommand ?? (_DoneCommand = new DelegateCommand(() =>
                    {
                        CloseDialog(false);
                    }));
            }
        }

        /// <summary>
        /// Applies while the production is still attached, then Deinit detaches it; the dialog
        /// result is true only for Done.
        /// </summary>
        private void CloseDialog(bool isCancel)
        {
            ApplyChapters(isCancel);
            Deinit();
            _AppController.WindowService.CloseDialog("ChapterDet", !isCancel);
        }

        private DelegateCommand _PlayCommand;
        /// <summary>
        /// Does nothing until a production is set; otherwise plays or pauses depending on IsPaused,
        /// then flips the flag.
        /// </summary>
        public ICommand PlayCommand
        {
            get
            {
                if (_PlayCommand != null)
                    return _PlayCommand;

                _PlayCommand = new DelegateCommand(() =>
                {
                    if (_Production == null)
                        return;

                    if (IsPaused)
                        _GraphMgr.PlayGraph();
                    else
                        _GraphMgr.PauseGraph();

                    IsPaused = !IsPaused;
                });

                return _PlayCommand;
            }
        }

        private DelegateCommand _PreviousFrameCommand;
        public ICommand PreviousFrameCommand
        {
            get
            {
                if (_PreviousFrameCommand != null)
                    return _PreviousFrameCommand;

                _PreviousFrameCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKPREV, 0);
                });

                return _PreviousFrameCommand;
            }
        }

        private DelegateCommand _NextFrameyCommand;
        public ICommand NextFrameCommand
        {
            get
            {
                if (_NextFrameyCommand != null)
                    return _NextFrameyCommand;

                _NextFrameyCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKNEXT, 0);
                });

                return _NextFrameyCommand;
            }
        }

        private DelegateCommand _RewindCommand;
        public ICommand RewindCommand
        {
            get
            {
                if (_RewindCommand != null)
                    return _RewindCommand;

                _RewindCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.PlayReview();
                });

                return _RewindCommand;
            }
        }

        private DelegateCommand _FastForwardCommand;
        public ICommand FastForwardCommand
        {
            get
            {
                if (_FastForwardCommand != null)
                    return _FastForwardCommand;

                _FastForwardCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.PlayCue();
                });

                return _FastForwardCommand;
            }
        }

        private DelegateCommand _GoStartCommand;
        /// <summary>
        /// Seeks to the beginning and marks the state as paused without calling PauseGraph itself;
        /// GoEndCommand works the same way for the end.
        /// </summary>
        public ICommand GoStartCommand
        {
            get
            {
                if (_GoStartCommand != null)
                    return _GoStartCommand;

                _GoStartCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKBEGIN, 0);
                    IsPaused = true;
                });

                return _GoStartCommand;
            }
        }

        private DelegateCommand _GoEndCommand;
        public ICommand GoEndCommand
        {
            get
            {
                if (_GoEndCommand != null)
                    return _GoEndCommand;

                _GoEndCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKEND, 0);
                    IsPaused = true;
                });

                return _GoEndCommand;
            }
        }

        private DelegateCommand _AddChapterCommand;
        /// <summary>
        /// Pauses first so the slider position stays put, checks the chapter cap, lets
        /// HandleCloseIssue reject the position or clear nearby chapters, then inserts the chapter
        /// in time order and writes it as a marker at once.
        /// </summary>
        public ICommand AddChapterCommand
        {
            get
            {
                if (_AddChapterCommand != null)
                    return _AddChapterCommand;

                _AddChapterCommand = new DelegateCommand(() =>
                {
                    if (!IsPaused)
                    {
                        _GraphMgr.PauseGraph();
                        IsPaused = true;
                    }

                    // Soft-deleted entries don't count; after the first apply the unsaved Movie
                    // Start entry is soft-deleted by ApplyChapters, so it stops counting too.
                    if (ChapterInfoList.Count(c => !c.IsDeleted) >= MAX_CHAPTER_NUM)
                    {
                        MessageBox.Show(_AppController.GetStringResource("ChapterDet_Max_Chapter_Num"));
                    }
                    else
                    {
                        // The slider value is turned into seconds. Example: slider 25 with a 200 s
                        // video gives 50 s; a chapter at 47 s is 3 s away, under MIN_TIME_DIFF, so
                        // the user is asked whether to replace it.
                        if (!HandleCloseIssue(ConvertSliderPosToVideoPos()))
                            return;

                        ChapterInfo newChapter = new ChapterInfo(this, _AppController, ConvertSliderPosToVideoPos(), GenerateChapterThumbnail(ConvertSliderPosToVideoPos()));
                        AddChapter(newChapter);
                        // Writes the new chapter as a marker right away and runs the
                        // finished-editing callback.
                        ApplyChapters(false);
                    }
                });

                return _AddChapterCommand;
            }
        }

        /// <summary>
        /// Ignores chapters not in the list; unsaved chapters (id -1) are removed outright, while
        /// saved ones are only flagged so ApplyChapters can remove their markers.
        /// </summary>
        private void RemoveChapter(ChapterInfo chapter)
        {
            if (!ChapterInfoList.Contains(chapter))
                return;
            if (chapter.Identifier == DEFAULT_CHAPTER_ID) // a newly added chapter, just delete it from the UI list
            {
                ChapterInfoList.Remove(chapter);
            }
            else // this chapter exists in the old project data, mark it as deleted
            {
                chapter.IsDeleted = true;
            }
        }

        /// <summary>
        /// Index 0 is skipped, and after RemoveAt the index steps back so the element that shifted
        /// into slot i is checked too. Example: [head, A(new), B(new)] all selected: i=1 removes A,
        /// B moves to 1, i-- makes the next pass check B.
        /// </summary>
        private void RemoveChapters(bool selectedOnly)
        {
            for (int i = 1; i < ChapterInfoList.Count; i++) // NOTE: ChapterInfoList[0] must be the first chapter, with which is not allowed to be removed!!
            {
                if (selectedOnly)
                {
                    if (ChapterInfoList[i].IsSelected)
                    {
                        if (ChapterInfoList[i].Identifier == DEFAULT_CHAPTER_ID) // a newly added chapter, just delete it from the UI list
                        {
                            ChapterInfoList.RemoveAt(i);
                            i--;
                        }
                        else // this chapter exists in the old project data, mark it as deleted
                        {
                            ChapterInfoList[i].IsDeleted = true;
                        }
                    }
                }
                else
                {
                    if (ChapterInfoList[i].Identifier == DEFAULT_CHAPTER_ID) // a newly added chapter, just delete it from the UI list
                    {
                        ChapterInfoList.RemoveAt(i);
                        i--;
                    }
                    else // this chapter exists in the old project data, mark it as deleted
                    {
                        ChapterInfoList[i].IsDeleted = true;
                    }
                }
            }

            // Persists removals immediately: saved chapters lose their markers and leave the list.
            ApplyChapters(false);
        }

        private DelegateCommand _RemoveChapterCommand;
        public ICommand RemoveChapterCommand
        {
            get
            {
                if (_RemoveChapterCommand != null)
                    return _RemoveChapterCommand;

                _RemoveChapterCommand = new DelegateCommand(() =>
                {
                    RemoveChapters(true);
                    // Selection changed, so the remove button's enabled state must be re-read.
                    OnPropertyChanged("CanRemove");
                });

                return _RemoveChapterCommand;
            }
        }

        private DelegateCommand _SelectAllChaptersCommand;
        public ICommand SelectAllChaptersCommand
        {
            get
            {
                if (_SelectAllChaptersCommand != null)
                    return _SelectAllChaptersCommand;

                _SelectAllChaptersCommand = new DelegateCommand(() =>
                {
                    // Only index 1 onward is selected, so the head chapter can't be removed
                    // through select-all.
                    for (int i = 1; i < ChapterInfoList.Count; i++) // NOTE: ChapterInfoList[0] should not be selected due to "Movie Start" chapter, which should not be removed!!
                        ChapterInfoList[i].IsSelected = true;

                    OnPropertyChanged("CanRemove");
                });

                return _SelectAllChaptersCommand;
            }
        }

        private DelegateCommand _AutoDetectChaptersCommand;
        public ICommand AutoDetectChaptersCommand
        {
            get
            {
                if (_AutoDetectChaptersCommand != null)
                    return _AutoDetectChaptersCommand;

                // Works as a start/stop toggle: while a run is in progress, clearing the flag
                // makes the worker loop break at its next check.
                _AutoDetectChaptersCommand = new DelegateCommand(() =>
                {
                    if (IsAutoDetectRunning)
                    {
                        IsAutoDetectRunning = false;
                    }
                    else
                    {
                        // Interval in seconds. Example: 2 min 0 s gives 120; a 600 s video gives 5
                        // intervals, and the loop then adds chapters at 120, 240, 360 and 480 s.
                        // An interval of 0 gives an infinite quotient, which takes the
                        // too-many-chapters branch.
                        double chapterInterval = IntervalMin * 60 + _IntervalSec;
                        double numInterval = _VideoDuration / chapterInterval;

                        if (Math.Floor(numInterval) > 99)
                        {
                            MessageBox.Show(_AppController.GetStringResource("ChapterDet_Auto_Detect_Max_Chapter_Num"));
                        }
                        else
                        {
                            // Besides the head there are chapters already; the user must agree to
                            // clear them, and RemoveChapters(false) removes or soft-deletes
                            // everything from index 1.
                            if (ChapterInfoList.Count > 1)
                            {
                                if (MessageBox.Show(_AppController.GetStringResource("ChapterDet_Delete_Chapters"), "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                                    return;

                                RemoveChapters(false);
                            }

                            // Set before the thread starts so the spinner shows (IsSpinnerVisible
                            // includes this flag) and the Go button reads Stop.
                            IsAutoDetectRunning = true;
                            bool skippedSomeChapters = false;
                            // The loop starts at 1 because the head chapter covers 0 s, and stops
                            // before floor(duration / interval) so no chapter lands on the end.
                            // Each add runs through Dispatcher.Invoke, since the list is bound to
                            // the UI and the thumbnail uses the graph. These chapters bypass
                            // HandleCloseIssue and get only the 15 s end check.
                            System.Threading.Thread AutoDetectThread = new System.Threading.Thread(() =>
                            {
                                for (int idx = 1; idx < Math.Floor(numInterval); idx++)
                                {
                                    if (IsAutoDetectRunning)
                                    {
                                        // Example: duration 605, interval 120: idx 4 gives 605 -
                                        // 480 = 125, which passes; idx 5 is never reached because
                                        // the loop bound is floor(5.04) = 5.
                                        if ((_VideoDuration - idx * chapterInterval) < 15)
                                        {
                                            skippedSomeChapters = true; // we must skip the last addition since it will be so close to the end chapter
                                            break;
                                        }

                                        Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            ImageSource thumbnail = GenerateChapterThumbnail(idx * chapterInterval);
                                            AddChapter(new ChapterInfo(this, _AppController, idx * chapterInterval, thumbnail));
                                        });

                                        // Paces the additions at 50 ms each so the UI thread can
                                        // keep up.
                                        System.Threading.Thread.Sleep(50);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                // These flags are cleared on the worker thread. ApplyChapters also
                                // runs here and dispatches only its list removals to the UI
                                // thread.
                                IsAutoDetectRunning = false;
                                IsSpinnerVisible = false;
                                // notify the user to add the last chapter manually
                                if (skippedSomeChapters)
                                    MessageBox.Show(_AppController.GetStringResource("ChapterDet_Some_Chapters_Not_Added_Tip"));

                                ApplyChapters(false); // persist all chapter data
                            });

                            // Apartment state must be set before Start; it can't be changed once
                            // the thread runs.
                            AutoDetectThread.SetApartmentState(System.Threading.ApartmentState.STA);
                            AutoDetectThread.Start();
                        }
                    }
                });

                return _AutoDetectChaptersCommand;
            }
        }

        /// <summary>
        /// Starts at 1, matching the select-all and remove loops that leave the head entry alone.
        /// </summary>
        public void UnselectAllChapters()
        {
            for (int i = 1; i < ChapterInfoList.Count; i++)
            {
                ChapterInfoList[i].IsSelected = false;
            }
        }

        private DelegateCommand _IntervalPlusMinCommand;
        public ICommand IntervalPlusMinCommand
        {
            get
            {
                if (_IntervalPlusMinCommand != null)
                    return _IntervalPlusMinCommand;

                // The interval setters don't clamp; the 0–59 check lives in
                // UpdatePlusMinusButtonStatus, which also sets the enable flags for these buttons.
                _IntervalPlusMinCommand = new DelegateCommand(() =>
                {
                    IntervalMin += 1;
                });

                return _IntervalPlusMinCommand;
            }
        }

        private DelegateCommand _IntervalMinusMinCommand;
        public ICommand IntervalMinusMinCommand
        {
            get
            {
                if (_IntervalMinusMinCommand != null)
                    return _IntervalMinusMinCommand;

                _IntervalMinusMinCommand = new DelegateCommand(() =>
                {
                    IntervalMin -= 1;
                });

                return _IntervalMinusMinCommand;
            }
        }

        private DelegateCommand _IntervalPlusSecCommand;
        public ICommand IntervalPlusSecCommand
        {
            get
            {
                if (_IntervalPlusSecCommand != null)
                    return _IntervalPlusSecCommand;

                _IntervalPlusSecCommand = new DelegateCommand(() =>
                {
                    IntervalSec += 1;
                });

                return _IntervalPlusSecCommand;
            }
        }

        private DelegateCommand _IntervalMinusSecCommand;
        public ICommand IntervalMinusSecCommand
        {
            get
            {
                if (_IntervalMinusSecCommand != null)
                    return _IntervalMinusSecCommand;

                _IntervalMinusSecCommand = new DelegateCommand(() =>
                {
                    IntervalSec -= 1;
                });

                return _IntervalMinusSecCommand;
            }
        }
        #endregion // commonds

        #region methods
        /// <summary>
        /// Switches the pane to another title. A call with the same title id as before returns at
        /// once, even with a different production. Before Init has run, only the title id, done
        /// handler and callback are stored; the production itself is not kept.
        /// </summary>
        public void SetProduction(object production, int dsTitleButtonID, Action doneHandler, DVDProjectManager.ChapterEditingFinishedEventHandler finishedEditingCallback)
        {
            if (_DsTitleButtonID == dsTitleButtonID) // same → we don't need to re-build the production for this sheet for the current title
                return;

            _DsTitleButtonID = dsTitleButtonID; // NOTE!! the dsTitleButtonID is the DISC ID, not dsTitleButtonTitleSetID!!
            _DoneHandler = doneHandler;

            // Only the first non-null callback is kept; later calls can't replace it.
            if (_FinishedEditingCallback == null)
                _FinishedEditingCallback = finishedEditingCallback;

            if (_IsInitCompleted)
            {
                if (_Production != null)
                {
                    // Stops playback of the previous production before the graph is given the new
                    // one.
                    _GraphMgr.StopGraph();
                }

                _Production = production;
                _GraphMgr.SetProduction(_Production, 0, 0);
                _GraphMgr.Preview(0);
                // we need to know the properties of both the new graph and the new project, e.g the video duration, maximum/minimum nr of chapter markers, etc.

                ResizePreviewWindow();
                // Duration is re-read for the new production before InitChapterList, which depends
                // on it.
                _GraphMgr.GetGraphStartEndPos(out _VideoStartPositon, out _VideoEndPosition);
                _VideoDuration = _VideoEndPosition - _VideoStartPositon;
                OnPropertyChanged("VideoDuration");

                InitChapterList(); // NOTE: this will update chapter list
            }
        }

        /// <summary>
        /// Sends the stored preview size to the graph as a rectangle at 0,0; it is skipped until
        /// SetPreviewSize has given both dimensions non-zero values and a graph exists.
        /// </summary>
        public void ResizePreviewWindow()
        {
            var me = new tagRECT { left = 0, top = 0, right = _PreviewWidth, bottom = _PreviewHeight };
            if (_GraphMgr != null && _PreviewHeight != 0 && _PreviewWidth != 0)
                _GraphMgr.ResizePreviewWindow(ref me);
        }

        /// <summary>
        /// Only stores the size; ResizePreviewWindow must be called to apply it.
        /// </summary>
        public void SetPreviewSize(int Width, int Height)
        {
            _PreviewWidth = Width;
            _PreviewHeight = Height;
        }

        /// <summary>
        /// chapterOrder is 1-based, so 1 selects the head entry at index 0; any out-of-range order
        /// seeks to 0 s. The index counts soft-deleted entries still in the list.
        /// </summary>
        public void SwitchChapter(int chapterOrder)
        {
            int index = chapterOrder - 1;

            if (index >= 0 && index < _ChapterInfoList.Count) // NOTE: >= instead of >. Since we have added the first chapter at 0.0s
                _GraphMgr.Seek(0, _ChapterInfoList[index].StartPosition);
            else
                _GraphMgr.Seek(0, 0);
        }

        /// <summary>
        /// Stops the graph and detaches its production; a missing graph makes this a no-op.
        /// </summary>
        public void Reset()
        {
            if (_GraphMgr != null)
            {
                _GraphMgr.StopGraph();
                _GraphMgr.SetProduction(null, 0, 0);
            }
        }

        /// <summary>
        /// Pauses playback when a seek begins, and only if it was playing.
        /// </summary>
        public void OnSeekStarted()
        {
            if (!IsPaused && _GraphMgr != null)
            {
                IsPaused = true;
                _GraphMgr.PauseGraph();
            }
        }

        /// <summary>
        /// Maps graph seconds onto the 0–100 slider. Example: 50 s of a 200 s video gives 25. The
        /// backing field is written instead of the property, so this update doesn't issue a Seek
        /// back to the graph.
        /// </summary>
        private void NotifyGraphPositionEventHandler(uint dwGraphType, double dblPos)
        {
            // update the SliderController's position
            _CurrentSliderPosition = (MaxSliderValue - MinSliderValue) * (dblPos / _VideoDuration);
            OnPropertyChanged("CurrentSliderPosition");
            OnPropertyChanged("PositionLabel");

            // check if we need to enable the edit buttons
            bool shouldEnableEdit = false;
            double cachedDiff;
            foreach (ChapterInfo item in ChapterInfoList)
            {
                // Tolerance in seconds equal to 10 slider pixels. Example: 200 s over a 400 px
                // slider gives 5 s.
                cachedDiff = 10 * _VideoDuration / SliderControllerLength;
                // Selection is recomputed from the playhead on every position event and overwrites
                // manual selection; unlike select-all, this can also select the head chapter.
                item.IsSelected = Math.Abs(item.StartPosition - ConvertSliderPosToVideoPos()) <= cachedDiff;
                if (item.IsSelected)
                {
                    shouldEnableEdit = true;
                }
            }

            // True when at least one chapter lies under the playhead, enabling the chapter-editing
            // controls.
            ToggleChapterEditingCommand = shouldEnableEdit;
        }

        /// <summary>
        /// Without either Ctrl key held, every other selection is cleared first. The head chapter
        /// at 0 s is never selected here but is still seeked to; later position events may reselect
        /// entries by proximity.
        /// </summary>
        public void OnThumbnailSelectionChanged(ChapterInfo chapter)
        {
            if (ChapterInfoList.Contains(chapter))
            {
                // if not holding CTRL, deselect all other chapters
                Console.WriteLine("leftCtrl status: " + Keyboard.GetKeyStates(Key.LeftCtrl));
                if ((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) != KeyStates.Down && (Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) != KeyStates.Down)
                {
                    foreach (ChapterInfo item in ChapterInfoList)
                        item.IsSelected = false;
                }

                if (chapter.StartPosition > Double.Epsilon)
                    chapter.IsSelected = true;

                _GraphMgr.Seek(0, chapter.StartPosition);

                OnPropertyChanged("CanRemove");
            }
        }

        /// <summary>
        /// Out-of-range input is not stored; raising the property makes the binding show the
        /// previous value again. In-range input goes straight into the field, and the listed values
        /// switch the plus/minus buttons at the range edges.
        /// </summary>
        public void UpdatePlusMinusButtonStatus(int value, bool isSec)
        {
            if (value < 0 || value > 59)
            {
                // out of range: refresh the binding so the previous value shows again
                if (isSec)
                    OnPropertyChanged("IntervalSec");
                else
                    OnPropertyChanged("IntervalMin");
            }
            else
            {
                if (isSec)
                    _IntervalSec = value;
                else
                    _IntervalMin = value;

                // Zero is the lower edge, so the minus button for that field is disabled.
                if (value == 0)
                {
                    if (isSec)
                        EnableMinusSecBtn = false;
                    else
                        EnableMinusMinBtn = false;
                }
                else if (value == 1)
                {
                    if (isSec)
                        EnableMinusSecBtn = true;
                    else
                    {
                        EnableMinusMinBtn = true;
                        // With at least one minute, the 5-second floor on seconds no longer
                        // applies, so minus-seconds is enabled whenever seconds are above 0.
                        EnableMinusSecBtn = _IntervalSec > 0;
                    }
                }
                else if (value == 5 && isSec && _IntervalMin == 0)
                {
                    // With 0 minutes the interval can't drop below 5 s. Example: 0 min 5 s
                    // disables minus-seconds; going to 6 s enables it again.
                    EnableMinusSecBtn = false;
                }
                else if (value == 6 && isSec)
                {
                    EnableMinusSecBtn = true;
                }
                else if (value == 58)
                {
                    if (isSec)
                        EnablePlusSecBtn = true;
                    else
                        EnablePlusMinBtn = true;
                }
                else if (value == 59)
                {
                    if (isSec)
                        EnablePlusSecBtn = false;
                    else
                        EnablePlusMinBtn = false;
                }
                else
                {
                    if (isSec)
                    {
                        EnableMinusSecBtn = true;
                        EnablePlusSecBtn = true;
                    }
                    else
                    {
                        EnableMinusMinBtn = true;
                        EnablePlusMinBtn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Formats as hours:minutes:seconds:hundredths. Example: 3725.5 s gives 01:02:05:50.
        /// span.Hours excludes whole days, so 24 hours and more wrap around.
        /// </summary>
        private static string FormatSeconds(double time)
        {
            TimeSpan span = TimeSpan.FromSeconds(time);
            return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", span.Hours, span.Minutes, span.Seconds, span.Milliseconds / 10);
        }

        /// <summary>
        /// Reads 00:00:00:00 until init has completed.
        /// </summary>
        public string VideoDuration
        {
            get
            {
                if (_IsInitCompleted)
                {
                    return ChapterDetWindowViewModel.FormatSeconds(_VideoDuration);
                }
                else
                    return ChapterDetWindowViewModel.FormatSeconds(0);
            }
        }

        /// <summary>
        /// Visible while the flag is set or auto-detect runs; the setter also refreshes EnableInput
        /// and MainGridOpacity, which derive from it.
        /// </summary>
        public bool IsSpinnerVisible
        {
            get { return _IsSpinnerVisible || IsAutoDetectRunning; }
            set
            {
                _IsSpinnerVisible = value;
                OnPropertyChanged("IsSpinnerVisible");
                OnPropertyChanged("EnableInput");
                OnPropertyChanged("MainGridOpacity");
            }
        }

        public Boolean EnableInput
        {
            get { return !IsSpinnerVisible; }
        }

        public double MainGridOpacity
        {
            get { return IsSpinnerVisible ? 0.7 : 1; }
        }

        /// <summary>
        /// Inverse of the mapping in NotifyGraphPositionEventHandler. Example: slider 25 of 100
        /// with a 200 s video gives 50 s.
        /// </summary>
        private Double ConvertSliderPosToVideoPos()
        {
            return _VideoDuration * _CurrentSliderPosition / (MaxSliderValue - MinSliderValue);
        }

        /// <summary>
        /// Same pixel formula as ChapterInfo.MarkerPosition, but taken from the slider value.
        /// Example: slider 50, length 410 gives 205 - 5 = 200.
        /// </summary>
        private Double ConvertSliderPosToMarkerPos()
        {
            double normalizedPos = CurrentSliderPosition / (MaxSliderValue - MinSliderValue);
            return SliderControllerLength * normalizedPos - 10 * normalizedPos;
        }

        /// <summary>
        /// Written by the view when the user moves the slider, and seeks the graph to the matching
        /// time.
        /// </summary>
        public double CurrentSliderPosition
        {
            get { return _CurrentSliderPosition; }
            set
            {
                _CurrentSliderPosition = value;
                OnPropertyChanged("CurrentSliderPosition");
                OnPropertyChanged("PositionLabel");
                _GraphMgr.Seek(0, ConvertSliderPosToVideoPos());
            }
        }

        /// <summary>
        /// The slider range is fixed at 0 to 100, so the slider value works as a percentage of the
        /// duration.
        /// </summary>
        public static double MinSliderValue
        {
            get { return 0.0; }
        }

        public static double MaxSliderValue
        {
            get { return 100.0; }
        }

        public string PositionLabel
        {
            get
            {
                Double videoSliderPos = ConvertSliderPosToVideoPos();
                return ChapterDetWindowViewModel.FormatSeconds(videoSliderPos);
            }
        }

        public Boolean IsPaused
        {
            get { return _IsPaused; }
            set
            {
                _IsPaused = value;
                OnPropertyChanged("IsPaused");
            }
        }

        /// <summary>
        /// True if any entry from index 1 onward is selected.
        /// </summary>
        public Boolean CanRemove
        {
            get
            {
                for (int i = 1; i < ChapterInfoList.Count; i++) // NOTE: ChapterInfoList[0] must be the first chapter, with which is not allowed to be removed!!
                {
                    if (ChapterInfoList[i].IsSelected)
                        return true;
                }

                return false;
            }
        }

        public int IntervalMin
        {
            get { return _IntervalMin; }
            set
            {
                _IntervalMin = value;
                OnPropertyChanged("IntervalMin");
            }
        }

        public int IntervalSec
        {
            get { return _IntervalSec; }
            set
            {
                _IntervalSec = value;
                OnPropertyChanged("IntervalSec");
            }
        }

        public Boolean EnablePlusMinBtn
        {
            get { return _EnablePlusMinBtn; }
            set
            {
                _EnablePlusMinBtn = value;
                OnPropertyChanged("EnablePlusMinBtn");
            }
        }

        public Boolean EnableMinusMinBtn
        {
            get { return _EnableMinusMinBtn; }
            set
            {
                _EnableMinusMinBtn = value;
                OnPropertyChanged("EnableMinusMinBtn");
            }
        }

        public Boolean EnablePlusSecBtn
        {
            get { return _EnablePlusSecBtn; }
            set
            {
                _EnablePlusSecBtn = value;
                OnPropertyChanged("EnablePlusSecBtn");
            }
        }

        public Boolean EnableMinusSecBtn
        {
            get { return _EnableMinusSecBtn; }
            set
            {
                _EnableMinusSecBtn = value;
                OnPropertyChanged("EnableMinusSecBtn");
            }
        }

        /// <summary>
        /// Written on the UI thread and on the auto-detect worker; the worker's loop reads it as
        /// its stop signal.
        /// </summary>
        public Boolean IsAutoDetectRunning
        {
            get { return _IsAutoDetectRunning; }
            set
            {
                _IsAutoDetectRunning = value;
                OnPropertyChanged("GoBtnText");
                OnPropertyChanged("IsSpinnerVisible");
                OnPropertyChanged("IsAutoDetectNotRunning");
            }
        }

        public Boolean IsAutoDetectNotRunning //NOTE: This is here due to we don't have a "ZeroConverter" class for data binding convertion to set opacity!
        {
            get { return !IsAutoDetectRunning; }
        }

        public string GoBtnText
        {
            get { return IsAutoDetectRunning ? _AppController.GetStringResource("Preview_Project_Stop") : _AppController.GetStringResource("ChapterDet_Go_Btn"); }
        }

        public Boolean FixedSliderPos
        {
            get { return _FixedSliderPos; }
            set
            {
                _FixedSliderPos = value;
                OnPropertyChanged("FixedSliderPos");
            }
        }

        /// <summary>
        /// Every marker's offset depends on this length, so each chapter is told to refresh.
        /// </summary>
        public Double SliderControllerLength
        {
            get { return _SliderControllerLength; }
            set
            {
                _SliderControllerLength = value;
                OnPropertyChanged("SliderControllerLength");
                // Refresh the markers' positions
                foreach (ChapterInfo item in ChapterInfoList)
                    item.RefreshMarker();
            }
        }

        /// <summary>
        /// A plain flag despite its name: true while a chapter lies within the playhead tolerance.
        /// </summary>
        public Boolean ToggleChapterEditingCommand
        {
            get { return _ToggleChapterEditingCommand; }
            set
            {
                _ToggleChapterEditingCommand = value;
                OnPropertyChanged("ToggleChapterEditingCommand");
            }
        }

        // handle the ObservableCollection Changed event for auto data-binding
        public ObservableCollection<ChapterInfo> ChapterInfoList
        {
            get { return _ChapterInfoList; }
        }
        #endregion // methods

        #region helper functions
        /// <summary>
        /// Rebuilds the list: the head chapter at 0 s is added on the calling thread, then a worker
        /// reads each marker, clamps negative times to 0, checks it with HandleCloseIssue and adds
        /// it with its marker id. A clamped marker at 0 s is close to the head and prompts; on Yes
        /// it reaches AddChapter, which does not insert a start that is not later than the head's.
        /// </summary>
        private void InitChapterList()
        {
            ChapterInfoList.Clear();
            IMarker marker = _Production as IMarker;
            // The marker count is read before the worker starts and is not re-read during the
            // loop.
            int count = marker.MarkerGetCount(0);
            // we always add the first chapter at the beginning, and we don't allow the user to remove this chapter
            AddChapter(new ChapterInfo(this, _AppController, 0.0, GenerateChapterThumbnail(0)));

            System.Threading.Thread refreshChaptersThread = new System.Threading.Thread(() =>
            {
                for (int idx = 0; idx < count; idx++)
                {
                    tagMarker mrkData;
                    marker.MarkerGetByIndex(idx, 0, out mrkData);

                    // correct edge cases
                    if (mrkData.fTime < 0)
                        mrkData.fTime = 0;

                    // Runs on the UI thread because it may show message boxes and remove chapters
                    // from the bound list; a false result skips only this marker.
                    if (!Application.Current.Dispatcher.Invoke(() => HandleCloseIssue(mrkData.fTime)))
                        continue; // the processing of this chapter will be cancelled due to user choice

                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // The marker's ID is kept as Identifier, so ApplyChapters treats this
                        // chapter as saved rather than new.
                        AddChapter(new ChapterInfo(this, _AppController, mrkData.fTime, GenerateChapterThumbnail(mrkData.fTime), mrkData.ID));
                    }));

                    System.Threading.Thread.Sleep(50);
                }

                // show preview from the first chapter
                _GraphMgr.Seek(0, 0);

                IsSpinnerVisible = false; // uncover main grid

                FixedSliderPos = false;   // do NOT let the slider snap to one position

                Console.WriteLine("InitChapterList finished!");
            });

            refreshChaptersThread.SetApartmentState(System.Threading.ApartmentState.STA);
            refreshChaptersThread.Start();
        }

        /**
         * @Param position: the timestamp in seconds at pointer to the saved chapter
         *
         * @Description: 
         * 1. handle the cross edge chapter generation cases
         * 2. handle the too close chapters case
         */
        private bool HandleCloseIssue(double position)
        {
            // Returns false to reject a position and true to allow it. Negative times and
            // positions inside the last MIN_TIME_PROXIMITY_LAST seconds are rejected; for example,
            // with a 600 s video, 590 + 15 = 605 > 600 is rejected.
            if (position < 0)
            {
                MessageBox.Show(_AppController.GetStringResource("ChapterDet_Chapter_Close_To_Start"));
                return false;
            }
            else if (position + MIN_TIME_PROXIMITY_LAST > _VideoDuration)
            {
                MessageBox.Show(_AppController.GetStringResource("ChapterDet_Chapter_Close_To_End"));
                return false;
            }
            else // check for close chapters
            {
                // Soft-deleted chapters are left out, so a chapter already marked for removal
                // doesn't block a new one.
                List<ChapterInfo> closeChapters = new List<ChapterInfo>();
                for (int i = 0; i < ChapterInfoList.Count; i++)
                {
                    if (ChapterInfoList[i].IsDeleted)
                        continue; // skip the processing of deleted chapters to make sure we don't have false-negative case

                    if (Math.Abs(ChapterInfoList[i].StartPosition - position) < MIN_TIME_DIFF)
                    {
                        closeChapters.Add(ChapterInfoList[i]);
                    }
                }

                // If the user agrees, each close chapter except the head is removed or
                // soft-deleted and the new position is accepted; if the user declines, the new
                // position is rejected.
                if (closeChapters.Count > 0)
                {
                    if (MessageBox.Show(_AppController.GetStringResource("ChapterDet_Chapter_Too_Short_Recreate"), "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        foreach (ChapterInfo closeCapter in closeChapters)
                        {
                            if (closeCapter != ChapterInfoList[0]) // the first chapter must never be removed
                                RemoveChapter(closeCapter);
                        }

                        return true;
                    }

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Keeps the list ascending by StartPosition: it scans from the end and inserts after the
        /// first entry that starts strictly earlier. Example: [0, 10] plus a new 10 gives [0, new
        /// 10, old 10]. A non-empty list with no earlier entry leaves the chapter out; null is
        /// ignored.
        /// </summary>
        private void AddChapter(ChapterInfo newChapterInfo)
        {
            if (newChapterInfo == null)
                return;
            if (ChapterInfoList.Count == 0)
                ChapterInfoList.Add(newChapterInfo); // insert the first element
            else
            {
                for (int i = ChapterInfoList.Count - 1; i >= 0; i--)
                {
                    if (ChapterInfoList[i].StartPosition < newChapterInfo.StartPosition)
                    {
                        ChapterInfoList.Insert(i + 1, newChapterInfo);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The helper renders the frame at the given position into a fixed temp PNG, which is then
        /// read fully into memory so the BitmapImage holds no handle on the file. Because the path
        /// is fixed, calls must not overlap.
        /// </summary>
        private ImageSource GenerateChapterThumbnail(double position)
        {
            object prod;
            _GraphMgr.GetProductionData(out prod);

            // File.Delete does not throw when the file is absent, so the first call needs no
            // existence check.
            string tempFilePath = Path.Combine(Path.GetTempPath(), "TempThumbnail.png");
            //Delete already existing temp file first.
            System.IO.File.Delete(tempFilePath);

            // let the DSChapterDetectDialogLib do the heavy job
            _ChapterDetectHelper.ExtractThumbnail(prod, _GraphMgr, position, tempFilePath);

            // Closing the BinaryReader also closes this FileStream.
            FileStream fs = File.Open(tempFilePath, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);

            FileInfo fInfo = new FileInfo(tempFilePath);

            var bytes = br.ReadBytes((int)fInfo.Length);

            br.Close();

            var bi = new BitmapImage();
            bi.BeginInit();
            // Decoding from a MemoryStream of the bytes frees the temp file for the next call.
            bi.StreamSource = new MemoryStream(bytes);
            bi.EndInit();

            return bi;
        }

        /// <summary>
        /// Unlike the snapshot loop in ApplyChapters, this loop doesn't skip soft-deleted chapters.
        /// </summary>
        private void SaveChapterThumbnails()
        {
            foreach (ChapterInfo item in _ChapterInfoList)
            {
                _ChapterDetectHelper.SaveChapterThumbnail(_GraphMgr, item.StartPosition);
            }
        }

        /// <summary>
        /// Does nothing on cancel. Otherwise it removes markers of soft-deleted saved chapters,
        /// drops those entries from the list, adds a marker for each new chapter and saves
        /// snapshots. Example: [head(0,-1), A(30, id 7, deleted), B(60,-1)] calls MarkerRemove(7),
        /// soft-deletes the head, removes A and gives B a new id; only B's snapshot is saved.
        /// </summary>
        private void ApplyChapters(bool isCancel)
        {
            if (isCancel == false)
            {
                // pause the graph before applying our chapters to production:
                // there are TWO working threads: one is for increasing the ChapterInfoList; the other is to update the UI slider control,
                // while streaming the video - notifying the playback progress! It was because the second thread was calling graph reseek/repause
                // work which introduced the "graph preroll" behavior when streaming the video while the first thread was updating the chapter
                // list, which will directly introduce exceptions when adding new markers.
                if (!IsPaused)
                {
                    _GraphMgr.PauseGraph();
                    IsPaused = true;
                }

                IMarker marker = _Production as IMarker;

                List<ChapterInfo> deletedChapters = new List<ChapterInfo>();

                foreach (ChapterInfo chapter in _ChapterInfoList)
                {
                    // Only chapters with a positive identifier have a marker to remove; unsaved
                    // ones were already taken out of the list by the remove methods.
                    if (chapter.Identifier > 0 && chapter.IsDeleted) // an existing chapter was deleted
                    {
                        marker.MarkerRemove((int)chapter.Identifier);
                        deletedChapters.Add(chapter);
                    }
                }

                // a new head chapter closer to the start than MIN_TIME_PROXIMITY is not saved as a marker
                ChapterInfo head = _ChapterInfoList[0];

                // A new head chapter at 0 s is soft-deleted here and stays in the list, so it
                // never becomes a marker.
                if (head.StartPosition < MIN_TIME_PROXIMITY)
                {
                    if (!head.IsDeleted && head.Identifier == DEFAULT_CHAPTER_ID)
                    {
                        head.IsDeleted = true;
                    }
                }

                foreach (ChapterInfo item in deletedChapters)
                {
                    // Dispatcher.Invoke runs inline on the UI thread and marshals when
                    // ApplyChapters runs on the auto-detect worker.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        _ChapterInfoList.Remove(item);
                    }));
                }

                // Apply all marker changes: also needed to update the _Production element of ProjectModel
                foreach (ChapterInfo chapter in _ChapterInfoList)
                {
                    // Storing the id from MarkerAdd means a later ApplyChapters won't add this
                    // chapter again.
                    if (chapter.Identifier == DEFAULT_CHAPTER_ID && !chapter.IsDeleted) // new chapter added
                        chapter.Identifier = marker.MarkerAdd(chapter.StartPosition, eMarkerType.mrkCHAPTER_POINT, tagENM_MARKER_STATE.enStateNormal);
                }

                // save snapshot for each chapter
                foreach (var chapter in _ChapterInfoList)
                {
                    // skip all deleted chapters
                    if (!((ChapterInfo)chapter).IsDeleted)
                    {
                        _ChapterDetectHelper.SaveChapterThumbnail(_GraphMgr, ((ChapterInfo)chapter).StartPosition);
                    }
                }

                // Called with the title id and the done handler only after the marker changes are
                // complete.
                if (_FinishedEditingCallback != null) // we keep _FinishedEditingCallback as a light-weight loosely-coupled event
                    _FinishedEditingCallback(_DsTitleButtonID, _DoneHandler);
            }
        }
        #endregion // helper functions
    }
}
