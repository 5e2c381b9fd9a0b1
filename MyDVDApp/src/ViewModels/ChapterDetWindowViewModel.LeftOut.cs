/*
 * Backs the chapter-editing dialog. It drives a video graph manager for preview and seeking, keeps
 * a list of chapter entries with thumbnails sorted by start time, and writes the result back to
 * the production's chapter markers when the user clicks Done. The view calls SetHandle with the
 * host window handle, and a one-second timer then attaches the production to the graph, reads the
 * duration and loads the existing markers. Until that has run the duration is zero, so slider
 * positions convert to zero time. Entry 0 is always the movie start, and existing markers are only
 * flagged as deleted until closing. Marker loading and auto-detection run on background threads,
 * but every thumbnail and list change is marshalled to the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;
using DSChapterDetectDialogLib;
using DSProjectUtilitiesCOMLib;
using GraphBuilderLib;
using SbdDataLib;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class ChapterDetWindowViewModel: ViewModelBase
    {
        /// <summary>
        /// One chapter entry in the list. Identifier holds the production's marker ID, or
        /// DEFAULT_CHAPTER_ID (-1) for a chapter added in this dialog that has no marker yet.
        /// IsDeleted flags an existing marker for removal when the dialog closes, instead of
        /// dropping the entry from the list.
        /// </summary>
        public class ChapterInfo : ViewModelBase
        {
            public ChapterInfo(IApplicationController ac, double startPos, ImageSource thumbnail, long id = DEFAULT_CHAPTER_ID)
                : base(ac)
            {
                StartPosition = startPos;
                Thumbnail = thumbnail;
                Identifier = id;
            }

            public double StartPosition { get; set; }

            /// <summary>
            /// Only the movie-start entry at position 0 counts as first, because added chapters
            /// must be at least 5 s in.
            /// </summary>
            public bool IsFirstChapter { get { return StartPosition < double.Epsilon; } }

            /// <summary>
            /// Shows a fixed label for the movie start and the hh:mm:ss:cc text from FormatSeconds
            /// for every other chapter, so a chapter at 65.25 s reads 00:01:05:25.
            /// </summary>
            public string StartPositionDesp
            {
                get
                {
                    if (IsFirstChapter)
                        return _AppController.GetStringResource("ChapterDet_MovieStart_Label");
                    else
                        return FormatSeconds(StartPosition);
                }
            }

            public ImageSource Thumbnail { get; set; }

            public long Identifier { get; set; }

            private bool _IsDeleted = false;
            public bool IsDeleted
            {
                get
                {
                    return _IsDeleted;
                }
                set
                {
                    _IsDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }

            private bool _IsSelected = false;
            public bool IsSelected
            {
                get
                {
                    return _IsSelected;
                }
                set
                {
                    // Also raises ThumbnailBorderThickness, because that value is computed from
                    // IsSelected and the view would otherwise keep the old border.
                    _IsSelected = value;
                    OnPropertyChanged("IsSelected");
                    OnPropertyChanged("ThumbnailBorderThickness");
                }
            }

            public Thickness ThumbnailBorderThickness
            {
                get
                {
                    // A selected thumbnail gets a 2-unit border on every side, and an unselected
                    // one gets none.
                    return new Thickness(IsSelected ? 2 : 0);
                }
            }
        }

        /// <summary>
        /// Numeric codes that are passed as uint to the graph manager's Seek. SEEKPOS is the only
        /// one called with a real position; the other codes are sent with 0.
        /// </summary>
        private enum SeekCommand
        {
            SEEKPOS = 0,
            SEEKBEGIN = (SEEKPOS + 1),
            SEEKPREV = (SEEKBEGIN + 1),
            SEEKNEXT = (SEEKPREV + 1),
            SEEKEND = (SEEKNEXT + 1),
            SEEKTIME = (SEEKEND + 1)
        }

        VCEGraphManager _GraphMgr;
        object _Production;
        IntPtr _ParentWndHwnd = IntPtr.Zero;
        DispatcherTimer delayTimer;
        /// <summary>
        /// Marks a chapter that has no marker in the production yet. CloseDialog replaces it with
        /// the ID that MarkerAdd returns.
        /// </summary>
        private const long DEFAULT_CHAPTER_ID = -1;
        private const uint MAX_MARKERS = 99;
        /// <summary>
        /// Proximity limits in seconds, together with the two constants below. A new chapter must
        /// be at least 5 s from the start, at least 15 s before the end, and at least 5 s from any
        /// other live chapter; HandleCloseIssue applies them.
        /// </summary>
        private const uint MIN_TIME_PROXIMITY = 5;
        private const uint MIN_TIME_PROXIMITY_FIRST = 5;
        private const uint MIN_TIME_PROXIMITY_LAST = 15;
        private const uint MIN_TIME_DIFF = 5;
        /// <summary>
        /// Cap on live chapters, counted in AddChapterCommand, and on the number of whole intervals
        /// allowed in auto-detection.
        /// </summary>
        private const int MAX_CHAPTER_NUM = 99;
        private double _VideoDuration = 0;
        private double _VideoStartPositon = 0;
        private double _VideoEndPosition = 0;
        private bool _IsSpinnerVisible = false;
        private double _CurrentSliderPosition;
        private DelegateCommand _CancelCommand;
        private DelegateCommand _DoneCommand;
        private DelegateCommand _PlayCommand;
        private DelegateCommand _PreviousFrameCommand;
        private DelegateCommand _NextFrameyCommand;
        private DelegateCommand _RewindCommand;
        private DelegateCommand _FastForwardCommand;
        private DelegateCommand _GoStartCommand;
        private DelegateCommand _GoEndCommand;
        private DelegateCommand _AddChapterCommand;
        private DelegateCommand _RemoveChapterCommand;
        private DelegateCommand _SelectAllChaptersCommand;
        private DelegateCommand _AutoDetectChaptersCommand;
        private DelegateCommand _IntervalPlusMinCommand;
        private DelegateCommand _IntervalMinusMinCommand;
        private DelegateCommand _IntervalPlusSecCommand;
        private DelegateCommand _IntervalMinusSecCommand;
        private bool _IsInitCompleted = false;
        private bool _IsPaused = true;
        private int _IntervalMin = 0;
        private int _IntervalSec = 5;
        private bool _EnablePlusMinBtn = true;
        private bool _EnableMinusMinBtn = true;
        private bool _EnablePlusSecBtn = true;
        private bool _EnableMinusSecBtn = true;
        private bool _IsAutoDetectRunning = false;
        private bool _FixedSliderPos = true;
        /// <summary>
        /// AddChapter keeps this list sorted by StartPosition. Index 0 is the movie-start entry,
        /// and the remove and select loops start at 1 to leave it alone.
        /// </summary>
        private ObservableCollection<ChapterInfo> _ChapterInfoList = new ObservableCollection<ChapterInfo>();
        private ChapterDetectionDlgClass _ChapterDetectHelper = new ChapterDetectionDlgClass();

        /// <summary>
        /// A new graph manager instance is created for this dialog. The spinner stays on until
        /// OnDelayInit finishes loading.
        /// </summary>
        public ChapterDetWindowViewModel(IApplicationController ac, object production, object graphMgr)
            : base(ac)
        {
            _GraphMgr = new VCEGraphManagerClass();
            _Production = production;
            IsSpinnerVisible = true;
        }

        /// <summary>
        /// Initialisation is deferred through a one-second DispatcherTimer, so it runs on the UI
        /// thread after this call has returned.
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
        /// Stopping the timer first makes the tick a one-shot. The graph gets its production and
        /// parent window before Preview and before the start and end positions are read.
        /// </summary>
        private void OnDelayInit(object sender, EventArgs e)
        {
            delayTimer.Stop();
            _GraphMgr.SetProduction(_Production, 0, 0);
            _GraphMgr.SetParentWindowEx((int)_ParentWndHwnd);
            _GraphMgr.Preview(0);

            _GraphMgr.GetGraphStartEndPos(out _VideoStartPositon, out _VideoEndPosition);
            // The duration is end minus start. Every slider and position conversion uses it, and
            // it stays 0 until this point.
            _VideoDuration = _VideoEndPosition - _VideoStartPositon;

            // The flag is set before VideoDuration is raised, so the getter formats the real
            // length instead of zero.
            _IsInitCompleted = true;

            OnPropertyChanged("VideoDuration");

            // Chapter loading starts only once the graph is ready, because each thumbnail is
            // extracted through _GraphMgr.
            InitChapterList();

            IsSpinnerVisible = false;
        }

        /// <summary>
        /// Stops playback and detaches the production from the graph. CloseDialog calls it on both
        /// Done and Cancel.
        /// </summary>
        public void Deinit()
        {
            if (_GraphMgr != null)
            {
                _GraphMgr.StopGraph();
                _GraphMgr.SetProduction(null, 0, 0);
            }
        }

        /// <summary>
        /// Pauses a playing graph and records that in IsPaused. A graph that is already paused is
        /// left as it is.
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
        /// A click with neither Ctrl key held clears every selection first, so a plain click
        /// selects one chapter and a Ctrl-click adds to the selection. The movie-start entry
        /// (position 0) is never marked selected, but the graph still seeks to it. CanRemove is
        /// raised because the selection may have changed. A chapter that is not in the list is
        /// ignored.
        /// </summary>
        public void OnThumbnailSelectionChanged(ChapterInfo chapter)
        {
            if (ChapterInfoList.Contains(chapter))
            {
                Console.WriteLine("leftCtrl status: " + Keyboard.GetKeyStates(Key.LeftCtrl).ToString());
                if ((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) == 0
				&& (Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) == 0)
                {
                    foreach (var ch in ChapterInfoList)
                        ch.IsSelected = false;
                }

                if (chapter.StartPosition > double.Epsilon)
                    chapter.IsSelected = true;

                _GraphMgr.Seek((uint)SeekCommand.SEEKPOS, chapter.StartPosition);
                OnPropertyChanged("CanRemove");            
            }
        }

        /// <summary>
        /// Handles a value typed for the interval minutes (isSec false) or seconds (isSec true). A
        /// value outside 0..59 is not stored, and raising the property makes the binding read back
        /// the previous value. A valid value goes straight into the backing field without
        /// notification. Then only the buttons affected by that value change: 0 disables minus, 59
        /// disables plus, 1 and 58 re-enable them, and most other values enable both.
        /// </summary>
        public void UpdatePlusMinusButtonStatus(int value, bool isSec)
        {
            if (value < 0 || value > 59)
            {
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
                        // When the minutes become 1, the seconds minus button is enabled only if
                        // the seconds are above 0, so 1:00 leaves it off.
                        EnableMinusSecBtn = _IntervalSec > 0;
                    }
                }
                else if (value == 5 && isSec == true && _IntervalMin == 0)
                {
                    // With 0 minutes, 5 seconds is the lowest interval the minus button allows, so
                    // 0:05 disables it. The next branch turns it back on at 6 seconds.
                    EnableMinusSecBtn = false;
                }
                else if (value == 6 && isSec == true)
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
        /// Maps a graph position in seconds onto the fixed 0..100 slider: with a 200 s duration, 50
        /// s gives 25. It writes the backing field and not the property, because the property
        /// setter would seek the graph back to the position it just reported.
        /// </summary>
        private void NotifyGraphPositionEventHandler(uint dwGraphType, double dblPos)
        {
            _CurrentSliderPosition = (MaxSliderValue - MinSliderValue) * (dblPos / _VideoDuration);
            OnPropertyChanged("CurrentSliderPosition");
            OnPropertyChanged("PositionLabel");
        }

        /// <summary>
        /// Formats the time as hours:minutes:seconds:hundredths, with two digits each, so 3725.5 s
        /// becomes 01:02:05:50. The hours come from TimeSpan.Hours, so whole days are not shown.
        /// </summary>
        private static string FormatSeconds(double time)
        {
            TimeSpan span = TimeSpan.FromSeconds(time);
            return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", span.Hours, span.Minutes, span.Seconds, span.Milliseconds / 10);
        }


        #region videoView Properties

        public string VideoDuration
        {
            get
            {
                // Shows 00:00:00:00 until OnDelayInit has read the real duration.
                if (_IsInitCompleted)
                {
                    return FormatSeconds(_VideoDuration);
                }

                return FormatSeconds(0);
            }
        }

        public bool IsSpinnerVisible
        {
            get
            {
                // The spinner also stays up while auto-detection runs, whatever the flag says.
                return _IsSpinnerVisible || IsAutoDetectRunning;
            }
            set
            {
                // EnableInput and MainGridOpacity are derived from this value, so they are raised
                // too.
                _IsSpinnerVisible = value;
                OnPropertyChanged("IsSpinnerVisible");
                OnPropertyChanged("EnableInput");
                OnPropertyChanged("MainGridOpacity");
            }
        }

        public bool EnableInput
        {
            get
            {
                return !IsSpinnerVisible;
            }
        }

        public double MainGridOpacity
        {
            get
            {
                // Dims the main grid to 70% while busy.
                return IsSpinnerVisible ? 0.7 : 1;
            }
        }

        /// <summary>
        /// Inverse of the mapping in NotifyGraphPositionEventHandler: slider 25 on a 200 s video
        /// gives 50 s.
        /// </summary>
        private double ConvertSliderPosToVideoPos()
        {
            return _VideoDuration * _CurrentSliderPosition / (MaxSliderValue - MinSliderValue);
        }

        public double CurrentSliderPosition
        {
            get
            {
                return _CurrentSliderPosition;
            }
            // Every set, including one from the view's binding, seeks the graph to the matching
            // time.
            set
            {
                _CurrentSliderPosition = value;
                OnPropertyChanged("CurrentSliderPosition");
                OnPropertyChanged("PositionLabel");
                _GraphMgr.Seek((uint)SeekCommand.SEEKPOS, ConvertSliderPosToVideoPos());
            }
        }

        /// <summary>
        /// The slider range is fixed at 0 to 100, so a slider value is a percentage of the
        /// duration.
        /// </summary>
        public double MinSliderValue
        {
            get
            {
                return 0.0;
            }
        }

        public double MaxSliderValue
        {
            get
            {
                return 100.0;
            }
        }

        public string PositionLabel
        {
            get
            {
                // Derived from the slider and not read from the graph, so it follows the slider
                // value.
                double time = ConvertSliderPosToVideoPos();
                return FormatSeconds(time);
            }
        }

        /// <summary>
        /// Only tracks whether the dialog treats playback as paused. Setting it does not call the
        /// graph.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                return _IsPaused;
            }
            set
            {
                _IsPaused = value;
                OnPropertyChanged("IsPaused");
            }
        }
        #endregion

        #region chapterDetView properties
        /// <summary>
        /// True if any chapter after the movie-start entry is selected. Entry 0 is skipped because
        /// it can never be removed. Flagged entries that are still selected count too.
        /// </summary>
        public bool CanRemove
        {
            get
            {
                for (int i = 1; i < ChapterInfoList.Count; i++)
                {
                    if (ChapterInfoList[i].IsSelected)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// No range check here. The interval commands change this by one without limits, and only
        /// UpdatePlusMinusButtonStatus rejects values outside 0..59.
        /// </summary>
        public int IntervalMin
        {
            get
            {
                return _IntervalMin;
            }
            set
            {
                _IntervalMin = value;
                OnPropertyChanged("IntervalMin");
            }
        }

        public int IntervalSec
        {
            get
            {
                return _IntervalSec;
            }
            set
            {
                _IntervalSec = value;
                OnPropertyChanged("IntervalSec");
            }
        }

        public bool EnablePlusMinBtn
        {
            get
            {
                return _EnablePlusMinBtn;
            }
            set
            {
                _EnablePlusMinBtn = value;
                OnPropertyChanged("EnablePlusMinBtn");
            }
        }

        public bool EnableMinusMinBtn
        {
            get
            {
                return _EnableMinusMinBtn;
            }
            set
            {
                _EnableMinusMinBtn = value;
                OnPropertyChanged("EnableMinusMinBtn");
            }
        }

        public bool EnablePlusSecBtn
        {
            get
            {
                return _EnablePlusSecBtn;
            }
            set
            {
                _EnablePlusSecBtn = value;
                OnPropertyChanged("EnablePlusSecBtn");
            }
        }

        public bool EnableMinusSecBtn
        {
            get
            {
                return _EnableMinusSecBtn;
            }
            set
            {
                _EnableMinusSecBtn = value;
                OnPropertyChanged("EnableMinusSecBtn");
            }
        }

        /// <summary>
        /// Raises the properties computed from this flag. The worker loop in
        /// AutoDetectChaptersCommand polls it, so setting it false stops detection after the
        /// current chapter.
        /// </summary>
        public bool IsAutoDetectRunning
        {
            get
            {
                return _IsAutoDetectRunning;
            }
            set
            {
                _IsAutoDetectRunning = value;
                OnPropertyChanged("GoBtnText");
                OnPropertyChanged("IsSpinnerVisible");
                OnPropertyChanged("IsAutoDetectNotRunning");
            }
        }

        public bool IsAutoDetectNotRunning
        {
            get
            {
                return !IsAutoDetectRunning;
            }
        }

        public string GoBtnText
        {
            get
            {
                // The Go button doubles as Stop while detection runs, matching the toggle in
                // AutoDetectChaptersCommand.
                return IsAutoDetectRunning ? _AppController.GetStringResource("Preview_Project_Stop") : _AppController.GetStringResource("ChapterDet_Go_Btn");
            }
        }

        public bool FixedSliderPos
        {
            get
            {
                return _FixedSliderPos;
            }
            set
            {
                _FixedSliderPos = value;
                OnPropertyChanged("FixedSliderPos");
            }
        }

        public ObservableCollection<ChapterInfo> ChapterInfoList
        {
            get
            {
                return _ChapterInfoList;
            }
        }

        /// <summary>
        /// Adds the movie-start entry at 0 on the UI thread, then loads the production's chapter
        /// markers on a background thread. Each marker is fetched on that thread by index, 1
        /// through the count. Its entry and thumbnail are created inside Dispatcher.Invoke, so the
        /// bound collection changes and the graph is used on the UI thread. Invoke waits for each
        /// add, so the markers arrive one at a time. The new entries keep the marker's ID so that
        /// later deletions can remove it.
        /// </summary>
        private void InitChapterList()
        {
            IMarker marker = _Production as IMarker;
            var count = marker.MarkerGetCount(0);

            AddChapter(new ChapterInfo(_AppController, 0, GenerateChapterThumbnail(0)));

            Thread myNewThread = new Thread(() =>
            {
                for (int i = 1; i <= count; i++)
                {
                    tagMarker mrkData = marker.MarkerGetByIdx((int)eMarkerType.mrkCHAPTER_POINT, (uint)i);
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        AddChapter(new ChapterInfo(_AppController, mrkData.fTime, GenerateChapterThumbnail(mrkData.fTime), mrkData.ID));
                    });
                }
            });

            // The apartment state has to be set before Start, which is why it comes here.
            myNewThread.SetApartmentState(ApartmentState.STA);

            myNewThread.Start();
        }

        /// <summary>
        /// Checks a proposed chapter time and returns whether it may be added. It rejects times
        /// under 5 s or within 15 s of the end: on a 600 s video, 590 is rejected (590 + 15 &gt;
        /// 600) but 585 passes. Live chapters closer than 5 s are offered for replacement: Yes
        /// removes them and allows the add, and No cancels it. The movie-start entry is never
        /// caught here, since any time that passes the first check is at least 5 s from 0.
        /// </summary>
        private bool HandleCloseIssue(double position)
        {
            if (position < MIN_TIME_PROXIMITY_FIRST)
            {
                MessageBox.Show(_AppController.GetStringResource("ChapterDet_Chapter_Close_To_Start"));
                return false;
            }

            if (position + MIN_TIME_PROXIMITY_LAST > _VideoDuration)
            {
                MessageBox.Show(_AppController.GetStringResource("ChapterDet_Chapter_Close_To_End"));
                return false;
            }

            var tooShortChapters = new List<ChapterInfo>();

            for (var i = 0; i < ChapterInfoList.Count; i++)
            {
                // The comparison is strict, so a chapter exactly 5 s away is kept. Flagged entries
                // are ignored.
                if (!ChapterInfoList[i].IsDeleted && Math.Abs(ChapterInfoList[i].StartPosition - position) < MIN_TIME_PROXIMITY)
                {
                    tooShortChapters.Add(ChapterInfoList[i]);
                }
            }

            if (tooShortChapters.Count > 0)
            {
                if (MessageBox.Show(_AppController.GetStringResource("ChapterDet_Chapter_Too_Short_Recreate"), "",
                                MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    foreach (var chapter in tooShortChapters)
                    {
                        // RemoveChapter drops new entries and flags existing markers, so flagged
                        // entries stay in the list.
                        RemoveChapter(chapter);
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }

            return true;

        }

        /// <summary>
        /// Keeps the list sorted by walking back from the end and inserting after the last entry
        /// with a smaller start. With [0, 30, 90] and a new 60, index 2 (90) is passed over and
        /// index 1 (30) matches, giving [0, 30, 60, 90]. An entry equal to an existing one goes
        /// before it. One whose start is not greater than any entry's start, such as a second entry
        /// at 0, is not inserted at all. Flagged entries take part in the comparison, and null is
        /// ignored.
        /// </summary>
        private void AddChapter(ChapterInfo newChapterInfo)
        {
            if (newChapterInfo != null)
            {
                if (ChapterInfoList.Count == 0)
                    ChapterInfoList.Add(newChapterInfo);
                else
                {
                    for (var i = ChapterInfoList.Count - 1; i >= 0; i--)
                    {
                        if (ChapterInfoList[i].StartPosition < newChapterInfo.StartPosition)
                        {
                            ChapterInfoList.Insert(i + 1, newChapterInfo);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts a frame at the given time into one fixed temp PNG and loads it. The bytes are
        /// copied into a MemoryStream so the BitmapImage does not keep the file open, since the
        /// next call deletes and rewrites the same file. Because every call shares that file, calls
        /// must not overlap, and in this class they all run on the UI thread. File.Delete does
        /// nothing when the file is absent.
        /// </summary>
        private ImageSource GenerateChapterThumbnail(double position)
        {
            object production;
            _GraphMgr.GetProductionData(out production);
            
            var filePath = Path.Combine(Path.GetTempPath(), "TempThumbnail.png");
            File.Delete(filePath);
            _ChapterDetectHelper.ExtractThumbnail(production, _GraphMgr, position, filePath);

            FileStream fs = File.Open(filePath, FileMode.Open);  
            BinaryReader br = new BinaryReader(fs);

            FileInfo fInfo = new FileInfo(filePath);

            var bytes = br.ReadBytes((int)fInfo.Length);

            // Closing the reader also closes the file stream it wraps.
            br.Close();

            var bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = new MemoryStream(bytes);
            bi.EndInit();

            return bi;
        }

        /// <summary>
        /// Saves a thumbnail through the helper for every entry, flagged ones included, unlike the
        /// loop in CloseDialog, which skips them.
        /// </summary>
        private void SaveChapterThumbnails()
        {
            foreach (var chapter in _ChapterInfoList)
            {
                _ChapterDetectHelper.SaveChapterThumbnail(_GraphMgr, chapter.StartPosition);
            }
        }
        #endregion

        #region chapterDet commands

        /// <summary>
        /// Commands are created on first access and cached, so bindings always get the same
        /// instance.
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
        /// On Done, applies the edited list to the production's markers. On both paths it then
        /// tears down the graph and closes the dialog, with Done as the positive result.
        /// </summary>
        private void CloseDialog(bool isCancel)
        {
            //when user clicks Cancel btn, just close
            if (!isCancel)
            {
                if (!IsPaused)
                {
                    _GraphMgr.PauseGraph();
                }

                //start to update production
                IMarker marker = _Production as IMarker;

                foreach (var chapter in _ChapterInfoList)
                {
                    //Remove the markers that were detected before but deleted here
                    if (chapter.Identifier > 0 && chapter.IsDeleted)
                    {
                        // Only entries that came from the production (positive ID) have a marker
                        // to remove. New entries that were removed are already gone from the list.
                        marker.MarkerRemove((int)chapter.Identifier);
                    }
                }

                //handle the very closed first chapter
                var firstChapter = _ChapterInfoList[0];
                // The movie-start entry is built with position 0 and DEFAULT_CHAPTER_ID, so it
                // always takes this path and is flagged deleted. This must happen before the add
                // loop below, or a marker would be created at 0.
                if (firstChapter.StartPosition < MIN_TIME_PROXIMITY_FIRST)
                {
                    if (!firstChapter.IsDeleted && firstChapter.Identifier == DEFAULT_CHAPTER_ID)
                    {
                        firstChapter.IsDeleted = true;
                    }
                }

                // Each new live entry gets a chapter marker at its start, and the returned ID is
                // stored on the entry.
                foreach (var chapter in _ChapterInfoList)
                {
                    //Add newly added markers
                    if (chapter.Identifier == DEFAULT_CHAPTER_ID && !chapter.IsDeleted)
                        chapter.Identifier = marker.MarkerAdd(chapter.StartPosition, eMarkerType.mrkCHAPTER_POINT, tagENM_MARKER_STATE.enStateNormal);
                }

                foreach (var chapter in _ChapterInfoList)
                {
                    // Thumbnails are saved only for the chapters that stay, at their start
                    // positions.
                    if (!chapter.IsDeleted)
                        _ChapterDetectHelper.SaveChapterThumbnail(_GraphMgr, chapter.StartPosition);
                }
            }

            // Runs for Cancel too, so the graph is always stopped and detached before the dialog
            // closes.
            Deinit();
            _AppController.WindowService.CloseDialog("ChapterDet", !isCancel);
        }


        public ICommand PlayCommand
        {
            get
            {
                return _PlayCommand ?? (_PlayCommand = new DelegateCommand(() =>
                {
                    // Plays or pauses according to IsPaused, then flips the flag to match.
                    if (IsPaused)
                        _GraphMgr.PlayGraph();
                    else
                        _GraphMgr.PauseGraph();

                    IsPaused = !IsPaused;
                }));
            }
        }

        /// <summary>
        /// Frame stepping sends the SEEKPREV or SEEKNEXT code with 0 as the position and leaves
        /// IsPaused unchanged.
        /// </summary>
        public ICommand PreviousFrameCommand
        {
            get
            {
                return _PreviousFrameCommand ?? (_PreviousFrameCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKPREV, 0);
                }));
            }
        }

        public ICommand NextFrameCommand
        {
            get
            {
                return _NextFrameyCommand ?? (_NextFrameyCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKNEXT, 0);
                }));
            }
        }

        /// <summary>
        /// Rewind and fast-forward start the graph's review and cue playback and do not change
        /// IsPaused.
        /// </summary>
        public ICommand RewindCommand
        {
            get
            {
                return _RewindCommand ?? (_RewindCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.PlayReview();
                }));
            }
        }

        public ICommand FastForwardCommand
        {
            get
            {
                return _FastForwardCommand ?? (_FastForwardCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.PlayCue();
                }));
            }
        }

        /// <summary>
        /// Seeks to the start and records the dialog as paused. GoEndCommand does the same for the
        /// end.
        /// </summary>
        public ICommand GoStartCommand
        {
            get
            {
                return _GoStartCommand ?? (_GoStartCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKBEGIN, 0);
                    IsPaused = true;
                }));
            }
        }

        public ICommand GoEndCommand
        {
            get
            {
                return _GoEndCommand ?? (_GoEndCommand = new DelegateCommand(() =>
                {
                    _GraphMgr.Seek((uint)SeekCommand.SEEKEND, 0);
                    IsPaused = true;
                }));
            }
        }

        /// <summary>
        /// Pauses a playing graph first, then checks the cap of 99 live chapters, which counts the
        /// movie-start entry too. The new time comes from the slider and not from the graph. It
        /// goes through HandleCloseIssue, which may ask to replace nearby chapters. The new entry
        /// has no marker ID until the dialog closes with Done.
        /// </summary>
        public ICommand AddChapterCommand
        {
            get
            {
                return _AddChapterCommand ?? (_AddChapterCommand = new DelegateCommand(() =>
                {
                    if (!IsPaused)
                    {
                        _GraphMgr.PauseGraph();
                        IsPaused = true;
                    }

                    if (ChapterInfoList.Count(c => !c.IsDeleted) >= MAX_CHAPTER_NUM)
                    {
                        MessageBox.Show(_AppController.GetStringResource("ChapterDet_Max_Chapter_Num"));
                    }
                    else
                    {
                        if (!HandleCloseIssue(ConvertSliderPosToVideoPos()))
                            return;

                        ChapterInfo newChapterInfo = new ChapterInfo(_AppController, ConvertSliderPosToVideoPos(), GenerateChapterThumbnail(ConvertSliderPosToVideoPos()));
                        AddChapter(newChapterInfo);
                    }
                }));
            }
        }

        /// <summary>
        /// New entries are simply removed. Entries with a production marker are only flagged, so
        /// that CloseDialog can remove their marker. Entries that are not in the list are ignored.
        /// </summary>
        private void RemoveChapter(ChapterInfo chapter)
        {
            if (ChapterInfoList.Contains(chapter))
            {
                if (chapter.Identifier == DEFAULT_CHAPTER_ID)
                {
                    ChapterInfoList.Remove(chapter);
                }
                else
                {
                    chapter.IsDeleted = true;
                }
            }
        }

        /// <summary>
        /// Removes the selected entries, or all of them when selectedOnly is false, always skipping
        /// index 0. After RemoveAt the index steps back so the entry that moved into that slot is
        /// checked. For example, with new entries at 1 and 2 both selected, i=1 removes the first,
        /// i drops to 0, and the loop checks the second one at index 1.
        /// </summary>
        private void RemoveChapters(bool selectedOnly)
        {
            for (int i = 1; i < ChapterInfoList.Count; i++)
            {
                if (selectedOnly)
                {
                    if (ChapterInfoList[i].IsSelected)
                    {
                        if (ChapterInfoList[i].Identifier == DEFAULT_CHAPTER_ID)
                        {
                            ChapterInfoList.RemoveAt(i);
                            i--;
                        }
                        else
                        {
                            ChapterInfoList[i].IsDeleted = true;
                        }
                    }
                }
                else
                {
                    if (ChapterInfoList[i].Identifier == DEFAULT_CHAPTER_ID)
                    {
                        ChapterInfoList.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        ChapterInfoList[i].IsDeleted = true;
                    }
                }
            }
        }

        public ICommand RemoveChapterCommand
        {
            get
            {
                // Removes the selected chapters and refreshes CanRemove. Flagged entries stay in
                // the list and stay selected.
                return _RemoveChapterCommand ?? (_RemoveChapterCommand = new DelegateCommand(() =>
                {
                    RemoveChapters(true);
                    OnPropertyChanged("CanRemove");
                }));
            }
        }

        public ICommand SelectAllChaptersCommand
        {
            get
            {
                return _SelectAllChaptersCommand ?? (_SelectAllChaptersCommand = new DelegateCommand(() =>
                {
                    // Selects every entry except the movie start, flagged ones included.
                    for (int i = 1; i < ChapterInfoList.Count; i++)
                        ChapterInfoList[i].IsSelected = true;
                    OnPropertyChanged("CanRemove");
                }));
            }
        }

        /// <summary>
        /// Toggles detection. While it runs, a click sets the flag false and the worker stops at
        /// its next check. Otherwise the interval in seconds is minutes * 60 + seconds, and the
        /// video is divided by it. More than 99 whole intervals is refused. This also catches a 0
        /// interval on a video with a positive duration, because that division gives infinity.
        /// </summary>
        public ICommand AutoDetectChaptersCommand
        {
            get
            {
                return _AutoDetectChaptersCommand ?? (_AutoDetectChaptersCommand = new DelegateCommand(() =>
                {

                    if (IsAutoDetectRunning)
                    {
                        IsAutoDetectRunning = false;
                    }
                    else
                    {
                        double chapterInterval = IntervalMin * 60 + _IntervalSec;
                        var numInterval = _VideoDuration / chapterInterval;

                        if (Math.Floor(numInterval) > MAX_CHAPTER_NUM)
                        {
                            MessageBox.Show(_AppController.GetStringResource("ChapterDet_Auto_Detect_Max_Chapter_Num"));
                            return;
                        }

                        // Auto-detection replaces every chapter except the movie start, after a
                        // Yes from the user. Existing markers are flagged and new entries are
                        // dropped.
                        if (ChapterInfoList.Count > 1)
                        {
                            if (MessageBox.Show(_AppController.GetStringResource("ChapterDet_Delete_Chapters"), "",
                                MessageBoxButton.YesNo) == MessageBoxResult.No)
                                return;

                            RemoveChapters(false);
                        }

                        IsAutoDetectRunning = true;

                        bool skippedSomeChapters = false;

                        // Adds chapters at i times the interval, for i from 1 while i is below the
                        // whole-interval count, so a 600 s video at 60 s gets chapters at 60
                        // through 540. Each add runs synchronously through Dispatcher.Invoke, so
                        // the captured i cannot change during it and the thumbnails are made on
                        // the UI thread. The 50 ms sleep spaces out the adds. These chapters do
                        // not go through HandleCloseIssue.
                        Thread myNewThread = new Thread(() =>
                        {
                            for (var i = 1; i < Math.Floor(numInterval); i++)
                            {
                                if (IsAutoDetectRunning)
                                {
                                    //if _VideoDuration - i * chapterInterval is too short, just skip the auto detection tail part
                                    if (_VideoDuration - i * chapterInterval < MIN_TIME_PROXIMITY_LAST)
                                    {
                                        // Example: 100 s at a 10 s interval gives i from 1 to 9.
                                        // At i = 9 only 10 s remain, which is under 15, so 90 is
                                        // not added and the user is told afterwards. With an
                                        // interval of 15 s or more this cannot happen, because
                                        // every chapter here leaves at least one interval before
                                        // the end.
                                        skippedSomeChapters = true;
                                        break;
                                    }

                                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                                        {
                                            ImageSource thumbnail = GenerateChapterThumbnail(i * chapterInterval);
                                            AddChapter(new ChapterInfo(_AppController, i * chapterInterval, thumbnail));
                                        }));

                                    Thread.Sleep(50);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // Runs on the worker thread once the loop ends, whether it finished,
                            // was stopped or hit the tail. Clearing the spinner flag also raises
                            // EnableInput and MainGridOpacity.
                            IsAutoDetectRunning = false;
                            IsSpinnerVisible = false;

                            if (skippedSomeChapters)
                                MessageBox.Show(_AppController.GetStringResource("ChapterDet_Some_Chapters_Not_Added_Tip"));
                        });

                        myNewThread.SetApartmentState(ApartmentState.STA);

                        myNewThread.Start();
                    }
                }));
            }
        }

        /// <summary>
        /// Index 0 is skipped because the movie-start entry is never selected in the first place.
        /// </summary>
        public void UnselectAllChapters()
        {
            for (int i = 1; i < ChapterInfoList.Count; i++)
            {
                ChapterInfoList[i].IsSelected = false;
            }
        }

        /// <summary>
        /// The interval commands step the value by one through the property setter, with no range
        /// check and no button update. Button states come from UpdatePlusMinusButtonStatus.
        /// </summary>
        public ICommand IntervalPlusMinCommand
        {
            get
            {
                return _IntervalPlusMinCommand ?? (_IntervalPlusMinCommand = new DelegateCommand(() =>
                {
                    IntervalMin += 1;
                }));
            }
        }

        public ICommand IntervalMinusMinCommand
        {
            get
            {
                return _IntervalMinusMinCommand ?? (_IntervalMinusMinCommand = new DelegateCommand(() =>
                {
                    IntervalMin -= 1;
                }));
            }
        }

        public ICommand IntervalPlusSecCommand
        {
            get
            {
                return _IntervalPlusSecCommand ?? (_IntervalPlusSecCommand = new DelegateCommand(() =>
                {
                    IntervalSec += 1;
                }));
            }
        }

        public ICommand IntervalMinusSecCommand
        {
            get
            {
                return _IntervalMinusSecCommand ?? (_IntervalMinusSecCommand = new DelegateCommand(() =>
                {
                    IntervalSec -= 1;
                }));
            }
        }
        #endregion
    }
}
