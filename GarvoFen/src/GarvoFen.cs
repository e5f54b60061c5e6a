/*
 * Holds an item's key, title and the group name derived from that key in an abstract base class,
 * and adds a URL, a command collection and typed access to an attached control in a web subclass.
 * The AppKey setter is the only place the group name is written, so the group name always matches
 * the latest key. Clone copies only the key, title and URL through the three-argument constructor,
 * so the copy gets a new empty command collection and no attached control.
 */
using System;
using System.Windows.Forms;

namespace GarvoFen
{
    public abstract class GisaraItem
    {
        private string _AppKey = string.Empty;
        /// <summary>
        /// Derived only in the AppKey setter, which is why this property has no setter of its own.
        /// </summary>
        private string _ApplicationGroupName = string.Empty;
        /// <summary>
        /// Read back as NCWebContent through InContentNetItemWeb in the subclass.
        /// </summary>
        internal Control InContentNetItem;
        internal System.Threading.ManualResetEvent IsInternalReady;
        private string _Title = string.Empty;

        public string AppKey
        {
            get
            {
                return _AppKey;
            }
            set
            {
                _AppKey = value;
                // Cleared first so that a key without a colon leaves no group name from an earlier
                // key.
                _ApplicationGroupName = string.Empty;
                // Only the text before the first colon is kept: "Sales:Orders" gives "Sales",
                // "A:B:C" gives "A", ":X" gives an empty string, and "Orders" or null give an
                // empty string.
                if (!string.IsNullOrEmpty(_AppKey) && _AppKey.IndexOf(":") != -1)
                    _ApplicationGroupName = _AppKey.Split(':')[0];
            }
        }

        public string ApplicationGroupName
        {
            get
            {
                return _ApplicationGroupName;
            }
        }

        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
    }

    public class GisaraWebItem : GisaraItem
    {
        private string _URL;
        private WebContentCommandCollection _WebContentCommands;

        public GisaraWebItem()
        {
            _URL = string.Empty;
            _WebContentCommands = new WebContentCommandCollection();
        }

        /// <summary>
        /// Values are assigned through the properties rather than the fields so that setting AppKey
        /// also fills in ApplicationGroupName.
        /// </summary>
        internal GisaraWebItem(string AppKey, string Title, string URL)
        {
            _URL = string.Empty;
            _WebContentCommands = new WebContentCommandCollection();
            this.AppKey = AppKey;
            this.Title = Title;
            this.URL = URL;
        }

        /// <summary>
        /// Same as the three-argument constructor, but it also attaches the control that
        /// InContentNetItemWeb reads.
        /// </summary>
        internal GisaraWebItem(string AppKey, string Title, string URL, Control InControl)
        {
            _URL = string.Empty;
            _WebContentCommands = new WebContentCommandCollection();
            this.AppKey = AppKey;
            this.Title = Title;
            this.URL = URL;
            this.InContentNetItem = InControl;
        }

        public GisaraWebItem Clone()
        {
            return new GisaraWebItem(this.AppKey, this.Title, this.URL);
        }

        internal NCWebContent InContentNetItemWeb
        {
            get
            {
                // The as cast gives null when no control is attached or when the control is not an
                // NCWebContent.
                return this.InContentNetItem as NCWebContent;
            }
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

        public WebContentCommandCollection WebContentCommands
        {
            get
            {
                return _WebContentCommands;
            }
        }
    }
}
