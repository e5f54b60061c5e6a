using System;
using System.Windows.Forms;

namespace GarvoFen
{
    /// <summary>
    /// Base of the controls the container hosts: it knows its container form and the host object
    /// (the CAD's NCSObj) it works for.
    /// </summary>
    public class NCContentControl : UserControl, IGisaraContentControl
    {
        private Form _ParentContentForm;
        private object _OwnerObject;

        public Form ParentContentForm
        {
            get { return _ParentContentForm; }
            set { _ParentContentForm = value; }
        }

        public object OwnerObject
        {
            get { return _OwnerObject; }
            set { _OwnerObject = value; }
        }

        public virtual void OnBeforeAddControl(object ControlParams)
        {
        }

        public virtual void OnAfterAddControl(object ControlParams)
        {
        }

        public virtual void OnVisibleControl()
        {
        }

        public virtual void OnHideControl()
        {
        }
    }
}
