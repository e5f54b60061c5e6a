/*
 * Opens web pages and WinForms controls as items inside one content form per host window, and
 * keeps a per-host cache of the items loaded. GetContainerFormKey turns the host object set
 * through setSylarel into a string key. GetContainerForm uses that key to find or build a hidden
 * ContentForm reparented under a window found with User32 calls. OpenURL and OpenNetContol hand
 * their work to a new STA thread; the first such thread for a key runs the form's message loop,
 * and later ones only add their item and fire OnItemAdded. Hook wraps low-level mouse and keyboard
 * hooks, and Win32Wrap presents a raw handle as an IWin32Window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NCMacro;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Reflection;

namespace GarvoFen
{
    [ComVisible(true)]
    public class AddonManager
    {
        /// <summary>
        /// Host object whose key selects the shared container and cache. It is either an NCSObj,
        /// the manager itself (after setSylarel("GE")), or null, which maps to key "0".
        /// </summary>
        public object Sylarel;

        /// <summary>
        /// Process-wide map from container key to ContentForm, shared by every manager. Two
        /// managers with the same host key share one form. A slot set to null by CloseContentForm
        /// counts as absent.
        /// </summary>
        public static Hashtable ContentForms = new Hashtable();

        /// <summary>
        /// Process-wide map from container key to GisaraItemCollection. CloseContentForm does not
        /// clear it, so cached items outlive a closed form and can be reopened by
        /// StartFromLoadedCache.
        /// </summary>
        public static Hashtable ContentLoadedGisaraItems = new Hashtable();

        private static DockPosition InternalDockPositionModal = DockPosition.Left;

        /// <summary>
        /// When true, a new container gets its parent window looked up and is reparented under it;
        /// when false, Handle stays zero and no reparenting happens.
        /// </summary>
        private static bool InternalShowIn = true;

        public delegate void GisaraItemAddedEventHanlder(object sender, GisaraItem Item);
        /// <summary>
        /// Parent window handle used when the host is this manager, set by setSylarel; zero until
        /// then, which gives key "0".
        /// </summary>
        private IntPtr _TempAppPtr = IntPtr.Zero;
        private GisaraItemAddedEventHanlder _OnItemAdded;

        public event GisaraItemAddedEventHanlder OnItemAdded
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // do not lose a combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _OnItemAdded = (GisaraItemAddedEventHanlder)System.Delegate.Combine(_OnItemAdded, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _OnItemAdded = (GisaraItemAddedEventHanlder)System.Delegate.Remove(_OnItemAdded, value);
            }
        }

        /// <summary>
        /// Returns true only when a live web control for AppKey exists in this host's container.
        /// The cached item is updated even when it returns false, so a later StartFromLoadedCache
        /// reopen still carries the command.
        /// </summary>
        public bool AddWebContentCommand(string AppKey, string CommandId, string CommandUrl, string CommandText, string CommandExecuteParameters)
        {
            var command = new WebContentCommand(CommandId, CommandUrl, CommandText, CommandExecuteParameters);
            var cache = GetLoadedGisaraItemCache(GetContainerFormKey(this.Sylarel));
            if (cache.ContainsKey(AppKey))
            {
                ((GisaraWebItem)cache[AppKey]).WebContentCommands.AddUpdateCloneCommand(command);
            }

            // OnlyGet is true, so this never creates a form; with no container the command reaches
            // only the cache.
            var ContainerForm = GetContainerForm(this.Sylarel, true);
            if (ContainerForm != null)
            {
                var webCont = ContainerForm.GetWebContentControl(AppKey);
                if (webCont != null)
                {
                    webCont.AddCommand(command);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Nulls the slot instead of removing it; GetContainerForm treats the null as missing and
        /// builds a fresh form on the next open.
        /// </summary>
        internal static void CloseContentForm(string Key)
        {
            ContentForms[Key] = null;
        }

        /// <summary>
        /// Checks for a live control in the container, unlike IsLoaded, which only checks the
        /// cache.
        /// </summary>
        public bool Exists(string AppKey)
        {
            var Container = GetContainerForm(this.Sylarel, true);
            return Container != null && Container.GetContentControl(AppKey) != null;
        }

        /// <summary>
        /// Find-or-create under a lock on ContentForms, so two threads opening the same key build
        /// only one form. With OnlyGet true it returns null instead of creating one.
        /// </summary>
        public static ContentForm GetContainerForm(object Sylarel,bool OnlyGet)
        {
            lock (ContentForms)
            {
                string key = GetContainerFormKey(Sylarel);
                // Hashtable returns null for an unknown key, so this covers both a key never used
                // and a slot cleared by CloseContentForm.
                if (ContentForms[key] == null)
                {
                    if (OnlyGet) { return null; }

                    IntPtr Handle = IntPtr.Zero;
                    if (InternalShowIn)
                    {
                        if (Sylarel is NCSObj)
                        {
                            // For an NCSObj host, the parent is the MDIClient child of that host's
                            // main window.
                            Handle = GetSylarelMDIHandleFromInt(((NCSObj)Sylarel).AppHandle());
                        }
                        else if (Sylarel != null)
                        {
                            // When not hosted by an NCSObj, Sylarel is expected to be an
                            // AddonManager. Any other type throws an InvalidCastException here; a
                            // null host keeps the zero handle, as its key "0" does.
                            Handle = ((AddonManager)Sylarel)._TempAppPtr;
                        }
                    }
                    // The form starts hidden, docked at the static default position;
                    // UpdateFormModal is applied before reparenting.
                    ContentForm Container = new ContentForm(Handle, Sylarel) {AutoDock = InternalDockPositionModal,Hidden = true};
                    Container._Started = true;
                    Container.UpdateFormModal(Container.AutoDock);
                    if (InternalShowIn)
                    {
                        // Passing true makes the container visible once it sits inside the host
                        // window.
                        SetControlParent(Container, Handle, true);
                    }

                    Container.FormKey = key;
                    ContentForms[key] = Container;
                    
                }
                return ContentForms[key] as ContentForm;
            }
        }

        /// <summary>
        /// Example: an NCSObj whose AppHandle() is 1234 gives "1234"; a manager with _TempAppPtr
        /// zero gives "0", the same as a null host.
        /// </summary>
        public static string GetContainerFormKey(object Sylarel)
        {
            // A null Sylarel gives the key "0", so all null hosts share one container and one
            // cache.
            int AppHandle = 0;
            if (Sylarel != null)
            {
                if (Sylarel is NCSObj)
                {
                    AppHandle = ((NCSObj)Sylarel).AppHandle();
                }
                else
                {
                    // The same rule applies here: Sylarel must be an NCSObj or an AddonManager. The
                    // pointer is truncated to int, so it always yields the same key string as the
                    // handle it came from.
                    AppHandle = (int)((AddonManager)Sylarel)._TempAppPtr;
                }
            }
            return AppHandle.ToString();
        }

        public Control GetContentControl(string AppKey)
        {
            var Container = GetContainerForm(this.Sylarel, true);
            return Container != null ? Container.GetContentControl(AppKey) : null;
        }


        /// <summary>
        /// Tries the first window path and falls back to the second when it yields zero; both
        /// return zero if neither path matches.
        /// </summary>
        public static IntPtr GetGEHandle()
        {
            var Handle = GetGEHandle1();
            if (Handle != IntPtr.Zero) { return Handle; }
            return GetGEHandle2();
        }

        /// <summary>
        /// Walks down from the top-level QWidget found by class and title through named child
        /// widgets to "Render Window". This path has an extra child level with any title (null
        /// name) before the last step.
        /// </summary>
        private static IntPtr GetGEHandle1()
        {
            return User32Lib.FindWindowEx(
                User32Lib.FindWindowEx(User32Lib.FindWindowEx(
                User32Lib.FindWindowEx(User32Lib.FindWindowEx(
                User32Lib.FindWindowEx(User32Lib.FindWindow("QWidget", "Google Earth"), IntPtr.Zero, "QWidget", "widget"), IntPtr.Zero, "QWidget", "MainWindowHSplitter"), IntPtr.Zero, "QWidget", "CenterPanelVSplitter"), IntPtr.Zero, "QWidget", "CenterPanelFrame"), IntPtr.Zero, "QWidget", null), IntPtr.Zero, "QWidget", "Render Window");

        }

        /// <summary>
        /// Same walk as GetGEHandle1, but the second level is named "qt_central_widget" and the
        /// extra unnamed level is left out.
        /// </summary>
        private static IntPtr GetGEHandle2()
        {
            return User32Lib.FindWindowEx(
                User32Lib.FindWindowEx(User32Lib.FindWindowEx(
                User32Lib.FindWindowEx(User32Lib.FindWindowEx(
                User32Lib.FindWindow("QWidget", "Google Earth"), IntPtr.Zero, "QWidget", "qt_central_widget"), IntPtr.Zero, "QWidget", "MainWindowHSplitter"), IntPtr.Zero, "QWidget", "CenterPanelVSplitter"), IntPtr.Zero, "QWidget", "CenterPanelFrame"), IntPtr.Zero, "QWidget", "Render Window");

        }

        /// <summary>
        /// A null group returns every cached key for this host. Otherwise the match ignores case
        /// with invariant culture, so "Maps" matches an item whose group is "maps".
        /// </summary>
        public string[] GetLoadedAppKeyList(string ApplicationGroupName)
        {
            var key = GetContainerFormKey(this.Sylarel);
            List<string> ret = new List<string>();
            foreach (GisaraItem item in GetLoadedGisaraItemCache(key).Values)
            {
                if (ApplicationGroupName == null || ApplicationGroupName.Equals(item.ApplicationGroupName, StringComparison.InvariantCultureIgnoreCase))
                {
                    ret.Add(item.AppKey);
                }
            }
            return ret.ToArray();
        }


        /// <summary>
        /// Creates an empty collection the first time a key is asked for, so callers never get
        /// null.
        /// </summary>
        private static GisaraItemCollection GetLoadedGisaraItemCache(string FormKey)
        {
            if (!ContentLoadedGisaraItems.ContainsKey(FormKey))
            {
                ContentLoadedGisaraItems[FormKey] = new GisaraItemCollection();
            }
            return ContentLoadedGisaraItems[FormKey] as GisaraItemCollection;
        }

        /// <summary>
        /// Widens the int to IntPtr and delegates to the IntPtr overload.
        /// </summary>
        public static IntPtr GetSylarelMainFormHandleFromInt(int SylarelAppHandle)
        {
            return GetSylarelMainFormHandleFromIntPtr(new IntPtr(SylarelAppHandle));
        }

        /// <summary>
        /// Steps through top-level windows of class TSylarelForWindowsMainForm until one whose
        /// window long at index -8 equals SylarelAppHandle. Loop is tested before it is
        /// incremented, so the search gives up on the 102nd extra step and returns the window it
        /// last reached, which may not match.
        /// </summary>
        public static IntPtr GetSylarelMainFormHandleFromIntPtr(IntPtr SylarelAppHandle)
        {
            IntPtr TSylarelForWindowsMainForm = User32Lib.FindWindow("TSylarelForWindowsMainForm", null);
            var AppPtr = User32Lib.GetWindowLongA(TSylarelForWindowsMainForm, -8);
            int Loop = 0;
            while (AppPtr != SylarelAppHandle)
            {
                TSylarelForWindowsMainForm = User32Lib.FindWindowEx(IntPtr.Zero, TSylarelForWindowsMainForm, "TSylarelForWindowsMainForm", null);
                AppPtr = User32Lib.GetWindowLongA(TSylarelForWindowsMainForm, -8);
                if ((Loop++) > 100)
                {
                    return TSylarelForWindowsMainForm;
                }
            }
            return TSylarelForWindowsMainForm;

        }

        public static IntPtr GetSylarelMDIHandleFromInt(int SylarelAppHandle)
        {
            return GetSylarelMDIHandleFromIntPtr(new IntPtr(SylarelAppHandle));
        }

        /// <summary>
        /// Returns the MDIClient child of the matched main window, or zero when there is none.
        /// </summary>
        public static IntPtr GetSylarelMDIHandleFromIntPtr(IntPtr SylarelAppHandle)
        {
            return User32Lib.FindWindowEx(GetSylarelMainFormHandleFromIntPtr(SylarelAppHandle), IntPtr.Zero, "MDIClient", null);
        }

        public NCWebContent GetWebContentControl(string AppKey)
        {
            var Container = GetContainerForm(this.Sylarel, true);
            return Container != null ? Container.GetWebContentControl(AppKey) : null;
        }

        /// <summary>
        /// True when the key is in this host's cache, even if its form has been closed.
        /// </summary>
        public bool IsLoaded(string AppKey)
        {
            return GetLoadedGisaraItemCache(GetContainerFormKey(this.Sylarel)).ContainsKey(AppKey);
        }

        public void OnItemAddedFire(GisaraItem Item)
        {
            if (_OnItemAdded != null)
            {
                _OnItemAdded(this, Item);
            }
        }

        /// <summary>
        /// Wraps the control in a new GisaraNetControlItem and opens it like any other item.
        /// </summary>
        public void OpenNetContol(string Title, Control NetControl, string Key, object NetControlParams)
        {
            OpenNetContolGisaraItem(new GisaraNetControlItem(Key, Title, NetControl), NetControlParams);
        }

        /// <summary>
        /// Runs the work on a new STA thread, which WinForms needs for its message loop. The caller
        /// blocks on IsInternalReady, so it returns only after that event is set for this item.
        /// </summary>
        public void OpenNetContolGisaraItem(GisaraNetControlItem Item, object NetControlParams)
        {
            Item.IsInternalReady = new ManualResetEvent(false);
            Thread th = new Thread(new ParameterizedThreadStart(OpenNetContolItem2));
            th.SetApartmentState(ApartmentState.STA);

            th.Start(new object[] { this, Item, NetControlParams });
            Item.IsInternalReady.WaitOne();

        }


        /// <summary>
        /// Runs on the worker thread started by OpenNetContolGisaraItem, with the manager, item and
        /// parameters packed into an object array. Unlike the web path, it puts nothing in the
        /// loaded-item cache.
        /// </summary>
        private static void OpenNetContolItem2(object Parameter)
        {
            object[] ParameterArr = (object[])Parameter;

            AddonManager manager = ParameterArr[0] as AddonManager;
            GisaraNetControlItem item = ParameterArr[1] as GisaraNetControlItem;
            object NetControlParams = ParameterArr[2];

            var Container = GetContainerForm(manager.Sylarel, false);

            // The first opener for a container turns its thread into the form's message loop.
            // Later openers find Runing set, add their item to the running form, and their thread
            // ends.
            if (Container.Runing == false)
            {
                Container.Runing = true;

                Container.AddNetControl(item, NetControlParams);

                // Fired on the worker thread, so handlers do not run on the caller's thread.
                manager.OnItemAddedFire(item);

                try
                {
                    // Blocks until the form closes. Clearing the slot afterwards makes the next
                    // open build a new form, and the finally block resets Runing even if Run
                    // throws.
                    Application.Run(Container);
                    CloseContentForm(Container.FormKey);
                }
                finally
                {
                    Container.Runing = false;
                }
            }
            else
            {
                // Failures while activating or showing are swallowed, so the item is still added.
                try
                {
                    Container.Activate();
                }
                catch { }
                try
                {
                    Container.ShowHide(false);
                }
                catch { }

                Container.AddNetControl(item, NetControlParams);

                manager.OnItemAddedFire(item);
            }
        }

        /// <summary>
        /// Builds a GisaraWebItem from the three strings and opens it through the same threaded
        /// path as OpenURLGisaraWebItem.
        /// </summary>
        public void OpenURL(string Title, string URL, string Key)
        {
            GisaraWebItem item = new GisaraWebItem();
            item.AppKey = Key;
            item.Title = Title;
            item.URL = URL;

            OpenURLGisaraWebItem(item);
        }

        /// <summary>
        /// Same threading pattern as OpenNetContolGisaraItem, including the blocking wait on
        /// IsInternalReady.
        /// </summary>
        public void OpenURLGisaraWebItem(GisaraWebItem item)
        {

            item.IsInternalReady = new ManualResetEvent(false);
            Thread th = new Thread(new ParameterizedThreadStart(OpenURLGisaraWebItem2));
            th.SetApartmentState(ApartmentState.STA);
            th.Start(new object[] { this, item });
            item.IsInternalReady.WaitOne();

        }


        private static void OpenURLGisaraWebItem2(object Parameter)
        {

            object[] ParameterArr = (object[])Parameter;

            var Sender = ParameterArr[0] as AddonManager;
            var Item = ParameterArr[1] as GisaraWebItem;


            var Container = GetContainerForm(Sender.Sylarel, false);


            // Only the first open of an AppKey stores a Clone of the item, so the cached title and
            // URL stay from that first open. The commands of every later open are merged into the
            // cached entry.
            var Cache = GetLoadedGisaraItemCache(GetContainerFormKey(Sender.Sylarel));
            if (Cache.ContainsKey(Item.AppKey) == false)
            {
                Cache[Item.AppKey] = Item.Clone();
            }

            ((GisaraWebItem)Cache[Item.AppKey]).WebContentCommands.AddUpdateCloneCommandRange(Item.WebContentCommands);

            // Same run-or-append split as OpenNetContolItem2, but activation here uses ActiveNow.
            if (Container.Runing == false)
            {
                Container.Runing = true;

                Container.AddWebContentFromItem(Item);

                Sender.OnItemAddedFire(Item);

                try
                {
                    Application.Run(Container);
                    CloseContentForm(Container.FormKey);
                }
                finally
                {
                    Container.Runing = false;
                }
            }
            else
            {
                try
                {
                    Container.ActiveNow();
                }
                catch { }
                try
                {
                    Container.ShowHide(false);
                }
                catch { }


                Container.AddWebContentFromItem(Item);

                Sender.OnItemAddedFire(Item);
            }
        }

        public static void SetControlParent(IntPtr ControlHandle, IntPtr Main)
        {
            User32Lib.SetParent(ControlHandle, Main);
        }

        /// <summary>
        /// Reading NetControl.Handle creates the handle if needed. Layout is suspended while the
        /// control is reparented, and visible false leaves the current visibility unchanged.
        /// </summary>
        public static void SetControlParent(Control NetControl, IntPtr Main, bool visible)
        {
            NetControl.SuspendLayout();
            SetControlParent(NetControl.Handle, Main);
            if (visible == true) { NetControl.Visible = true; }
            NetControl.ResumeLayout();
        }

        public void setSylarel(object Sylarel)
        {
            this.Sylarel = Sylarel;
            // The string "GE" makes this manager stand in for the host. The Google Earth render
            // window handle becomes the parent and the container key, and Sylarel then refers to
            // the manager itself.
            if (this.Sylarel is string && this.Sylarel.ToString() == "GE")
            {
                // If no render window is found, _TempAppPtr stays zero and the key becomes "0",
                // the same one a null host uses.
                _TempAppPtr = GetGEHandle();
                this.Sylarel = this;
            }
        }

        public void SetParent(IntPtr ControlHandle, IntPtr Main)
        {
            SetControlParent(ControlHandle, Main);
        }

        public void SetParentNet(Control NetControl, IntPtr Main, bool Visible)
        {
            SetControlParent(NetControl, Main, Visible);
        }

        /// <summary>
        /// Does nothing when no container exists for this host; it never creates one.
        /// </summary>
        public void SetVisible(string AppKey)
        {
            var Container = GetContainerForm(this.Sylarel, true);
            if (Container!=null)
            {
                Container.SetVisible(AppKey);
            }
        }

        /// <summary>
        /// Returns true whenever AppKey is cached, even when nothing is reopened because the
        /// control is already live or the entry is not a GisaraWebItem. A reopen passes Clone() of
        /// the cached entry, not the entry itself.
        /// </summary>
        public bool StartFromLoadedCache(string AppKey)
        {
            var cache = GetLoadedGisaraItemCache(GetContainerFormKey(this.Sylarel));
            if (cache.ContainsKey(AppKey))
            {
                if (Exists(AppKey) == false && cache[AppKey] is GisaraWebItem)
                {
                    this.OpenURLGisaraWebItem((cache[AppKey] as GisaraWebItem).Clone());
                }
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Item that carries a WinForms control instead of a page; URL defaults to an empty string, not
    /// null.
    /// </summary>
    public class GisaraNetControlItem : GisaraItem
    {
        private string _URL;

        public GisaraNetControlItem()
        {
            _URL = string.Empty;
        }

        internal GisaraNetControlItem(string AppKey, string Title)
        {
            _URL = string.Empty;
            this.AppKey = AppKey;
            this.Title = Title;
        }

        internal GisaraNetControlItem(string AppKey, string Title, Control InControl)
        {
            _URL = string.Empty;
            this.AppKey = AppKey;
            this.Title = Title;
            this.InContentNetItem = InControl;
        }

        /// <summary>
        /// Produces a GisaraWebItem with only AppKey, Title and URL, so the wrapped control is not
        /// carried into the result.
        /// </summary>
        public GisaraWebItem Clone()
        {
            return new GisaraWebItem(this.AppKey, this.Title, this.URL);
        }

        public string URL
        {
            get
            {
                return _URL;
            }
            set
            {
                _URL = value;
            }
        }

    }
    /// <summary>
    /// Installs process-wide low-level mouse and keyboard hooks whose callbacks pass every event on
    /// through CallNextHookEx.
    /// </summary>
    public class Hook
    {
        [DllImport("user32.dll")]
        protected static extern uint RegisterWindowMessage(string lpString);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(HookType idHook, HOOKPROC lpfn,
           IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int CallNextHookEx(int hhk, int nCode, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetWindowThreadProcessId(IntPtr hhk);
        /// <summary>
        /// Field order matters: PtrToStructure maps these fields onto the native record in
        /// declaration order.
        /// </summary>
        public struct KeyBoardStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public IntPtr time;
            public IntPtr dwExtraInfo;
        }

        public struct MSG
        {
            public int hwnd;
            public int message;
            public int wParam;
            public int lParam;
            public int time;
            public System.Drawing.Point pt;
        }

        public struct CWPSTRUCT
        {
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hwnd;

        }
        /// <summary>
        /// Values are the Win32 WH_* hook ids accepted by SetWindowsHookEx.
        /// </summary>
        public enum HookType : int
        {
            WH_CALLWNDPROC = 4,
            WH_CALLWNDPROCRET = 12,
            WH_CBT = 5,
            WH_DEBUG = 9,
            WH_FOREGROUNDIDLE = 11,
            WH_GETMESSAGE = 3,
            WH_HARDWARE = 8,
            WH_JOURNALPLAYBACK = 1,
            WH_JOURNALRECORD = 0,
            WH_KEYBOARD = 2,
            WH_KEYBOARD_LL = 13,
            WH_MOUSE = 7,
            WH_MOUSE_LL = 14,
            WH_MSGFILTER = -1,
            WH_SHELL = 10,
            WH_SYSMSGFILTER = 6,
        }

        /// <summary>
        /// Only the mouse hook is installed by default; set these before Start, since Start reads
        /// them once.
        /// </summary>
        public bool HookKeyboard = false;
        public bool HookMouse = true;

        IntPtr ParentHandle = IntPtr.Zero;
        IntPtr ParentFormHandle = IntPtr.Zero;

        public Hook(IntPtr ParentHandle, IntPtr ParentFormHandle)
        {
            this.ParentHandle = ParentHandle;
            this.ParentFormHandle = ParentFormHandle;
        }

        public delegate int HOOKPROC(int nCode, IntPtr wParam, IntPtr lParam);

        internal int fncHookKeyboard(int Code, IntPtr wParam, IntPtr lParam)
        {
            KeyBoardStruct MyKeyboardHookStruct = (KeyBoardStruct)Marshal.PtrToStructure(lParam, typeof(KeyBoardStruct));
            return CallNextHookEx((int)HookType.WH_KEYBOARD_LL, Code, wParam, lParam);
        }

        /// <summary>
        /// Returns the result of CallNextHookEx, so mouse input continues to the next hook.
        /// </summary>
        internal int fncHookMouse(int Code, IntPtr wParam, IntPtr lParam)
        {
            MSG Data = (MSG)Marshal.PtrToStructure(lParam, typeof(MSG));
            return CallNextHookEx((int)HookType.WH_MOUSE_LL, Code, wParam, lParam);
        }

        // Private data
        IntPtr mHookKeyb = IntPtr.Zero, mHookMouse = IntPtr.Zero;
        /// <summary>
        /// The delegates are held in fields so they stay reachable while native hooks can still
        /// call them; a collected delegate would leave a dangling callback.
        /// </summary>
        HOOKPROC mHookKeybFunc, mHookMouseFunc;

        /// <summary>
        /// Uses the HINSTANCE of this assembly's first module and thread id 0, so the hooks cover
        /// all threads on the desktop.
        /// </summary>
        public void Start()
        {
            IntPtr inst = Marshal.GetHINSTANCE(
                Assembly.GetExecutingAssembly().GetModules()[0]);
            mHookMouseFunc = new HOOKPROC(this.fncHookMouse);
            mHookKeybFunc = new HOOKPROC(this.fncHookKeyboard);
            if (HookMouse) { mHookMouse = SetWindowsHookEx(HookType.WH_MOUSE_LL, mHookMouseFunc, inst, 0); }
            if (HookKeyboard) { mHookKeyb = SetWindowsHookEx(HookType.WH_KEYBOARD_LL, mHookKeybFunc, inst, 0); }
        }

        /// <summary>
        /// Unhooks only nonzero handles and then zeroes both, so calling Stop twice or before Start
        /// does nothing.
        /// </summary>
        public void Stop()
        {
            if (mHookMouse != IntPtr.Zero) UnhookWindowsHookEx(mHookMouse);
            if (mHookKeyb != IntPtr.Zero) UnhookWindowsHookEx(mHookKeyb);
            mHookMouse = mHookKeyb = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Presents a raw window handle as IWin32Window so it can be passed to WinForms calls that take
    /// an owner window.
    /// </summary>
    public class Win32Wrap : IWin32Window
    {
        private IntPtr handle;

        public Win32Wrap(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }


    }
}
