/*
 * Stand-in for the DSProjectUtilitiesCOMLib type library that comes with the engine (the native
 * host): the project-utilities proxy that DVDProjectManager news up, with the members it calls.
 * The project data, menus and titles live in the host; this stand-in keeps none, so its methods
 * do nothing and return empty values (null objects, zero counts, empty strings) that the callers
 * already handle. It only remembers the project configuration it is given.
 */
namespace DSProjectUtilitiesCOMLib
{
    public interface ICDSProjectUtilitiesProxy
    {
        void InitVideoUISkin();
        void SetMainWindowHWND(int hWnd);
        object NewProject(int discFormat, int p2, int p3, int p4);
        void OpenProject(string path);
        void SaveProject(object projectData, string path);
        void SaveProjectSync(object projectData, string path);
        void GetProjectConfig(out bool maintainBtnAspectRatio, out bool defaultForNewProd, out bool isNTSCStandard);
        void PutProjectConfig(bool maintainBtnAspectRatio, bool defaultForNewProd, bool isNTSCStandard);
        object FindByID(object projectData, int id);
        object GetRootMenu(object projectData);
        object AddTitle(object projectData, string fileName, int flags);
        void RemoveTitle(object projectData, int titleID);
        void AddIntro(object projectData, string fileName);
        void RemoveIntro(object projectData);
        object AddMenu(object projectData, uint menuType, uint templateID);
        object AddLinkButton(object menu, object title, int autoCreateSubMenu, out object linkedSubMenuButton);
        object LinkSubMenu(object subMenu, object parentMenu, int autoCreateSubMenu, out object linkedSubMenuButton);
        object RemoveButton(object projectData, object menu, object button);
        void DeleteButton(object projectData, object dsObject);
        void LayoutArrangeButtons(object menu, bool keepPositions);
        void AllowTextOnButton(object button, out bool disallowText);
        void SetDisplayName(object dsObject, string name);
        object GetTextElementOnMenuOrButton(object dsObject);
        object GetLinkedMenu(object dsObject);
        object GetLinkedTitle(object button);
        object GetLinkedChapterTitle(object projectData, object button);
        object GetAllButtons(object menu);
        object GetCommandButtons(object menu);
        object GetNavButtons(object menu);
        int GetMaxButtonsCount(object menu);
        void MakeChapterMenuBtn(object projectData, int buttonID);
        void RemoveChapterMenus(object projectData, object menu, int titleID);
        string GetChapterButtonThumbnail(object projectData, object button);
        void ResolveMenuProduction(object menu, bool wait);
        void ResolveMenusProduction(object projectData, int[] menuIDs, bool wait);
        void ApplyThemeToProject(object projectData, string themePath);
        void ApplyThemeToMenu(object projectData, object menu, string themePath);
        void ApplyStyleToAllButtons(object projectData, string stylePath);
        void MakeAllMotion(object projectData, bool enable);
        void SetMenuBackground(object projectData, int menuID, string mediaFile);
        void SetMenuBackgroundAudio(object projectData, int menuID, string mediaFile);
        void SetAudioLevel(object projectData, double volume);
        string GetThumbnail(double position, string mediaFile);
    }

    public class CDSProjectUtilitiesProxyClass : ICDSProjectUtilitiesProxy
    {
        private bool _MaintainBtnAspectRatio;
        private bool _DefaultForNewProd;
        private bool _IsNTSCStandard;

        public void InitVideoUISkin() { }
        public void SetMainWindowHWND(int hWnd) { }
        public object NewProject(int discFormat, int p2, int p3, int p4) { return null; }
        public void OpenProject(string path) { }
        public void SaveProject(object projectData, string path) { }
        public void SaveProjectSync(object projectData, string path) { }

        public void GetProjectConfig(out bool maintainBtnAspectRatio, out bool defaultForNewProd, out bool isNTSCStandard)
        {
            maintainBtnAspectRatio = _MaintainBtnAspectRatio;
            defaultForNewProd = _DefaultForNewProd;
            isNTSCStandard = _IsNTSCStandard;
        }

        public void PutProjectConfig(bool maintainBtnAspectRatio, bool defaultForNewProd, bool isNTSCStandard)
        {
            _MaintainBtnAspectRatio = maintainBtnAspectRatio;
            _DefaultForNewProd = defaultForNewProd;
            _IsNTSCStandard = isNTSCStandard;
        }

        public object FindByID(object projectData, int id) { return null; }
        public object GetRootMenu(object projectData) { return null; }
        public object AddTitle(object projectData, string fileName, int flags) { return null; }
        public void RemoveTitle(object projectData, int titleID) { }
        public void AddIntro(object projectData, string fileName) { }
        public void RemoveIntro(object projectData) { }
        public object AddMenu(object projectData, uint menuType, uint templateID) { return null; }

        public object AddLinkButton(object menu, object title, int autoCreateSubMenu, out object linkedSubMenuButton)
        {
            linkedSubMenuButton = null;
            return null;
        }

        public object LinkSubMenu(object subMenu, object parentMenu, int autoCreateSubMenu, out object linkedSubMenuButton)
        {
            linkedSubMenuButton = null;
            return null;
        }

        public object RemoveButton(object projectData, object menu, object button) { return null; }
        public void DeleteButton(object projectData, object dsObject) { }
        public void LayoutArrangeButtons(object menu, bool keepPositions) { }
        public void AllowTextOnButton(object button, out bool disallowText) { disallowText = false; }
        public void SetDisplayName(object dsObject, string name) { }
        public object GetTextElementOnMenuOrButton(object dsObject) { return null; }
        public object GetLinkedMenu(object dsObject) { return null; }
        public object GetLinkedTitle(object button) { return null; }
        public object GetLinkedChapterTitle(object projectData, object button) { return null; }
        public object GetAllButtons(object menu) { return null; }
        public object GetCommandButtons(object menu) { return null; }
        public object GetNavButtons(object menu) { return null; }
        public int GetMaxButtonsCount(object menu) { return 0; }
        public void MakeChapterMenuBtn(object projectData, int buttonID) { }
        public void RemoveChapterMenus(object projectData, object menu, int titleID) { }
        public string GetChapterButtonThumbnail(object projectData, object button) { return string.Empty; }
        public void ResolveMenuProduction(object menu, bool wait) { }
        public void ResolveMenusProduction(object projectData, int[] menuIDs, bool wait) { }
        public void ApplyThemeToProject(object projectData, string themePath) { }
        public void ApplyThemeToMenu(object projectData, object menu, string themePath) { }
        public void ApplyStyleToAllButtons(object projectData, string stylePath) { }
        public void MakeAllMotion(object projectData, bool enable) { }
        public void SetMenuBackground(object projectData, int menuID, string mediaFile) { }
        public void SetMenuBackgroundAudio(object projectData, int menuID, string mediaFile) { }
        public void SetAudioLevel(object projectData, double volume) { }
        public string GetThumbnail(double position, string mediaFile) { return string.Empty; }
    }
}
