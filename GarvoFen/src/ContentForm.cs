/*
 * Hosts a set of items, each pairing a control with an app key, in a borderless form docked to one
 * side of a parent window or of the screen, with a narrow tab strip beside a content panel. Both
 * add paths, AddNetControl and AddWebContentFromItem, go through AddItem. AddItem replaces any
 * item with the same key, puts the control hidden into the panel and makes it current through
 * SetVisible. SetVisible switches visibility across all items, calls the content hooks and expands
 * the form through ShowHide, which redoes the bounds in UpdateFormModal. Most public methods
 * re-post themselves to the UI thread with Invoke when called from another thread, so callers may
 * use any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarvoFen
{
    /// <summary>
    /// The docked container: a tab strip (LeftPolyLabel) with one tab per item and a panel that
    /// shows the current item's control. Calls from other threads go through Invoke.
    /// </summary>
    public class ContentForm : Form, IGisaraForm
    {
        /// <summary>
        /// Width of the tab strip. It is also the whole form width while collapsed, and the content
        /// panel's left offset when docked left.
        /// </summary>
        private const int TabWidth = 24;

        /// <summary>
        /// The constructor hands this same collection to the tab strip, so the strip draws whatever
        /// this form adds or removes.
        /// </summary>
        private GisaraItemCollection _Items = new GisaraItemCollection();
        private LeftPolyLabel _Tabs = new LeftPolyLabel();
        private Panel _ContentPanel = new Panel();
        /// <summary>
        /// The window the form docks against. UpdateFormModal falls back to the primary screen's
        /// working area when no control is found for this handle.
        /// </summary>
        private IntPtr _ParentHandle;
        private object _OwnerObject;
        private DockPosition _AutoDock = DockPosition.Left;
        private bool _Hidden;
        /// <summary>
        /// Form width while expanded. The content panel is always this minus TabWidth wide, whether
        /// or not it is shown.
        /// </summary>
        private const int ExpandedWidth = 360;
        internal bool _Started;

        public string FormKey = string.Empty;
        public bool Runing;

        /// <summary>
        /// Sylarel is kept as OwnerObject and is passed on to each web content created later.
        /// </summary>
        public ContentForm(IntPtr Parent, object Sylarel)
        {
            _ParentHandle = Parent;
            _OwnerObject = Sylarel;
            Text = "GarvoFen";
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;

            _Tabs.GisaraContentItems = _Items;
            _Tabs.Width = TabWidth;
            _Tabs.BackColor = SystemColors.Control;
            // Clicking another tab makes it current, which also expands the form. Clicking the
            // current tab toggles between collapsed and expanded.
            _Tabs.OnItemClick += delegate(object sender, GisaraItem Item) { SetVisible(Item.AppKey); };
            _Tabs.OnActiveItemClick += delegate(object sender, GisaraItem Item) { ShowHide(!Hidden); };
            _Tabs.OnRightClick += new AddonManager.GisaraItemAddedEventHanlder(Tabs_OnRightClick);

            Controls.Add(_ContentPanel);
            Controls.Add(_Tabs);
        }

        public DockPosition AutoDock
        {
            get { return _AutoDock; }
            set
            {
                _AutoDock = value;
                _Tabs.AutoDock = value;
            }
        }

        /// <summary>
        /// True while the form is collapsed to its tab strip.
        /// </summary>
        public bool Hidden
        {
            get { return _Hidden; }
            set { _Hidden = value; }
        }

        public object OwnerObject
        {
            get { return _OwnerObject; }
            set { _OwnerObject = value; }
        }

        internal GisaraItemCollection Items
        {
            get { return _Items; }
        }

        /// <summary>
        /// Docks the form along the left or right edge of its parent window, or of the screen when
        /// there is none.
        /// </summary>
        public void UpdateFormModal(DockPosition Position)
        {
            // Called from another thread, the same method runs again on the UI thread and this
            // call returns once it is done.
            if (InvokeRequired)
            {
                Invoke(new Action<DockPosition>(UpdateFormModal), Position);
                return;
            }
            AutoDock = Position;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Control parent = Control.FromHandle(_ParentHandle);
            if (parent != null)
                area = parent.ClientRectangle;
            // Example: docked right in a parent 1000 wide, the expanded form is 360 wide with left
            // 640. Collapsed, it is 24 wide with left 976, so the strip stays against the same
            // edge.
            int width = Hidden ? TabWidth : ExpandedWidth;
            int left = Position == DockPosition.Right ? area.Right - width : area.Left;
            Bounds = new Rectangle(left, area.Top, width, area.Height);
            // The tab strip sizes its own height to its tabs; the content takes the rest of the side.
            _Tabs.Location = new Point(Position == DockPosition.Right ? width - TabWidth : 0, 0);
            _Tabs.Anchor = AnchorStyles.Top | (Position == DockPosition.Right ? AnchorStyles.Right : AnchorStyles.Left);
            // The panel keeps its expanded size even while collapsed; the narrower bounds and
            // hiding it below shrink the view. On the right it starts at 0, leaving the strip at
            // width - TabWidth.
            _ContentPanel.Bounds = new Rectangle(Position == DockPosition.Right ? 0 : TabWidth, 0, ExpandedWidth - TabWidth, area.Height);
            _ContentPanel.Visible = !Hidden;
        }

        /// <summary>
        /// Collapses the form to its tab strip (true) or expands it (false).
        /// </summary>
        public void ShowHide(bool Hide)
        {
            if (InvokeRequired)
            {
                Invoke(new RunSetBoolDelegate(ShowHide), Hide);
                return;
            }
            // Only the flag changes here. UpdateFormModal then redoes the whole layout for the
            // current dock side.
            Hidden = Hide;
            UpdateFormModal(AutoDock);
        }

        public void ActiveNow()
        {
            if (InvokeRequired)
            {
                Invoke(new RunVoidDelegate(ActiveNow));
                return;
            }
            Activate();
        }

        public void AddNetControl(GisaraNetControlItem Item, object ControlParams)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<GisaraNetControlItem, object>(AddNetControl), Item, ControlParams);
                return;
            }
            // A control that implements IGisaraContentControl gets hooks before and after the add
            // and learns this form. Any other control is hosted as it is.
            IGisaraContentControl content = Item.InContentNetItem as IGisaraContentControl;
            if (content != null)
            {
                content.OnBeforeAddControl(ControlParams);
                content.ParentContentForm = this;
            }
            AddItem(Item);
            if (content != null)
                content.OnAfterAddControl(ControlParams);
            // Set last, after the control is in the panel and made current.
            Item.IsInternalReady.Set();
        }

        /// <summary>
        /// Puts an NCWebContent with the item's commands in a new tab and navigates it to the URL.
        /// </summary>
        public void AddWebContentFromItem(GisaraWebItem Item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<GisaraWebItem>(AddWebContentFromItem), Item);
                return;
            }
            NCWebContent web = new NCWebContent();
            web.OwnerObject = OwnerObject;
            web.ParentContentForm = this;
            web.Text = Item.Title;
            // The web control must be the item's InContentNetItem before AddItem, because AddItem
            // docks, hides and adds that control.
            Item.InContentNetItem = web;
            AddItem(Item);
            web.AddCommandRange(Item.WebContentCommands);
            web.NavigateURL(Item.URL);
            Item.IsInternalReady.Set();
        }

        private void AddItem(GisaraItem Item)
        {
            // An existing item with the same key is removed and its control disposed first, so
            // each key appears once in both the collection and the panel.
            if (_Items.ContainsKey(Item.AppKey))
                RemoveItem(_Items[Item.AppKey]);
            Item.InContentNetItem.Dock = DockStyle.Fill;
            // Added hidden. SetVisible then shows it and hides the rest, so only one control is
            // visible at a time.
            Item.InContentNetItem.Visible = false;
            _ContentPanel.Controls.Add(Item.InContentNetItem);
            _Items.Add(Item);
            SetVisible(Item.AppKey);
        }

        private void RemoveItem(GisaraItem Item)
        {
            _Items.Remove(Item.AppKey);
            _ContentPanel.Controls.Remove(Item.InContentNetItem);
            // The control is disposed as well as removed, so a replaced or closed item cannot be
            // shown again.
            Item.InContentNetItem.Dispose();
        }

        public Control GetContentControl(string AppKey)
        {
            if (InvokeRequired)
                return (Control)Invoke(new Func<string, Control>(GetContentControl), AppKey);
            // Gives null for an unknown key.
            return _Items.ContainsKey(AppKey) ? _Items[AppKey].InContentNetItem : null;
        }

        public NCWebContent GetWebContentControl(string AppKey)
        {
            // Null both for an unknown key and for an item whose control is not an NCWebContent.
            return GetContentControl(AppKey) as NCWebContent;
        }

        /// <summary>
        /// Makes the item the current, shown one and expands the form.
        /// </summary>
        public void SetVisible(string AppKey)
        {
            if (InvokeRequired)
            {
                Invoke(new RunVoidStringDelegate(SetVisible), AppKey);
                return;
            }
            // An unknown key changes nothing, not even a collapsed form.
            if (!_Items.ContainsKey(AppKey))
                return;
            foreach (GisaraItem item in _Items.Values)
            {
                bool current = item.AppKey == AppKey;
                // Items already in the right state are skipped, so OnVisibleControl and
                // OnHideControl fire only on an actual change.
                if (item.InContentNetItem.Visible == current)
                    continue;
                item.InContentNetItem.Visible = current;
                IGisaraContentControl content = item.InContentNetItem as IGisaraContentControl;
                if (content != null && current)
                    content.OnVisibleControl();
                else if (content != null)
                    content.OnHideControl();
            }
            _Items.CurrentAppKey = AppKey;
            Text = _Items[AppKey].Title;
            // Choosing any item expands a collapsed form.
            ShowHide(false);
            _Tabs.Invalidate();
        }

        /// <summary>
        /// Closes the current item and shows another one, or closes the form when none is left.
        /// </summary>
        public void CloseCurrent()
        {
            if (InvokeRequired)
            {
                Invoke(new RunVoidDelegate(CloseCurrent));
                return;
            }
            // If CurrentAppKey names no item, nothing is removed and the first remaining item is
            // shown.
            if (_Items.ContainsKey(_Items.CurrentAppKey))
                RemoveItem(_Items[_Items.CurrentAppKey]);
            // When nothing is left, GetFirstItem gives null and the form closes itself.
            GisaraItem next = _Items.GetFirstItem();
            if (next == null)
                Close();
            else
                SetVisible(next.AppKey);
        }

        private void Tabs_OnRightClick(object sender, GisaraItem Item)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // The clicked item is made current first, because CloseCurrent only closes the current
            // item.
            menu.Items.Add("Kapat", null, delegate
            {
                SetVisible(Item.AppKey);
                CloseCurrent();
            });
            menu.Show(_Tabs, _Tabs.LastRightClickCoord);
        }

        public void WaitSendKey(string Keys)
        {
            // The pause runs on a worker thread so the pick in the CAD can start before the keys arrive.
            System.Threading.Thread mThread = new System.Threading.Thread(delegate()
            {
                System.Threading.Thread.Sleep(100);
                SendKeys.SendWait(Keys);
            });
            // Returns at once. The keys are sent about 100 ms later from the worker thread.
            mThread.Start();
        }
    }
}
