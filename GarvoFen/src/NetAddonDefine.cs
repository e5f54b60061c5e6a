/*
 * Declares shared constants and delegate shapes: menu item flag values, a system-command window
 * message id, dock sides, and delegate types for host calls such as adding controls or web
 * content, reading values and running callbacks.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ParameterManager;

public enum ItemFlags
{
  /// <summary>
  /// Three members share the value zero, so a value cannot be told apart among them; the nonzero
  /// members are single bits and can be combined with bitwise OR.
  /// </summary>
  mfUnchecked = 0,
  mfString = 0,
  mfByCommand = 0,
  mfGrayed = 1,
  mfDisabled = 2,
  mfChecked = 8,
  mfPopup = 16,
  mfBarBreak = 32,
  mfBreak = 64,
  mfByPosition = 1024,
  mfSeparator = 2048
}

public enum WindowMessages
{
  /// <summary>
  /// 274 is the Win32 WM_SYSCOMMAND message id.
  /// </summary>
  wmSysCommand = 274
}

namespace GarvoFen
{
  public enum DockPosition
  {
    None,
    Left,
    Right
  }

  #region RunXXXXX
  public delegate Control RunGetControlValueDelegate();
  public delegate void RunVoidAddControlDelegate(Control NetControl);
  /// <summary>
  /// ²»·µ»ØÊ§°Ü£¬ÒÔÎÞCommandÄÚÈÝÎª¼¼
  /// </summary>
  /// <param name="CommandValue"></param>
  /// <returns></returns>
  public delegate bool RunAddRemoveWebCommand(WebContentCommand CommandValue);
  public delegate void RunVoidRemoveControlDelegate(Control NetControl);
  public delegate void RunAddNetControlDelegate(string AppKey, Control NetControl, string Title, object ControlParams);
  public delegate GisaraWebItem RunAddWebContentDelegate(string AppKey, string URL, string Title);
  public delegate string RunGetStringValueDelegate();
  public delegate System.Uri RunGetUriValueDelegate();
  public delegate void RunVoidStringDelegate(string Value);
  public delegate void RunVoidDelegate();
  public delegate void RunSetBoolDelegate(bool Val);
  /// <summary>
  /// This is the only delegate here marked ComVisible, so COM clients can use its type.
  /// </summary>
  [ComVisible(true)]
  public delegate void CallBackInThreadDelegate(object CallBackValue);
  /// <summary>
  /// Òì²½¼ÓÔØCallBack£¬GisaraÉÏÖ»ÄÜÔËÐÐÔÚDllImportµÄ½»»¥Ö÷ÏßÉÏ¡£
  /// </summary>
  /// <param name="Method"></param>
  /// <param name="CallBackValue"></param>
  public delegate void RunCallBackInDelegate(CallBackInThreadDelegate Method, object CallBackValue);
  #endregion
}
