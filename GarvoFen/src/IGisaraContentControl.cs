/*
 * Defines the COM-visible contract for a hosted content control: callbacks around being added,
 * shown and hidden, plus its owning form and caption text.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GarvoFen
{
  [ComVisible(true)]
  public interface IGisaraContentControl
  {
    /// <summary>
    /// ÎÞ·¨Ä£·½·¨¡£
    /// </summary>
    /// <param name="ControlParams"></param>
    void OnAfterAddControl(Object ControlParams);
    void OnBeforeAddControl(Object ControlParams);
    void OnVisibleControl();
    void OnHideControl();
    Form ParentContentForm { get; set; }
    string Text { get; set; }
  }
}
