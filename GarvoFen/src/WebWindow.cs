/*
 * Hosts one NCWebContent, docked to fill a window, and exposes it through WebContentForm. The
 * constructor points the content back at this form and subscribes to its document-completed event,
 * so the caption follows the loaded page's title when TextSetFromWebDoucment is true. WaitSendKey
 * sends keystrokes from a short-lived background thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ParameterManager;

namespace GarvoFen
{
  #region interface
  public interface IGisaraForm
  {
    void CloseCurrent();
    void WaitSendKey(string Keys);
    object OwnerObject { get; set; }
  }
  #endregion

  public class WebWindow : Form,IGisaraForm
  {
    private object _OwnerObject = null;
    private bool _TextSetFromWebDoucment = false;
    private System.ComponentModel.IContainer components = null;
    private NCWebContent ncWebContent1;

    #region IGisaraForm ÊµÏÖ
    public WebWindow()
    {
      InitializeComponent();
      ncWebContent1.ParentContentForm = this;
      ncWebContent1.OnDocumentCompleted += new EventHandler(ncWebContent1_OnDocumentCompleted);
    }

    void ncWebContent1_OnDocumentCompleted(object sender, EventArgs e)
    {
      // The flag is read on every completion, so setting it after construction still affects later
      // page loads.
      if(TextSetFromWebDoucment)
      {
        this.Text = ncWebContent1.GetCurrentPageTitle();
      }
    }

    public void CloseCurrent()
    {
      this.Close();
    }

    private void SendKey(object key)
    {
      // The 100 ms pause runs on the worker thread, so WaitSendKey returns at once and the keys
      // arrive afterwards.
      System.Threading.Thread.Sleep(100);
      SendKeys.SendWait(key.ToString());
    }

    public void WaitSendKey(string Keys)
    {
      System.Threading.Thread mThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(SendKey));
      mThread.Start(Keys);
    }
    public object OwnerObject
    {
      get { return _OwnerObject; }
      set { _OwnerObject = value; }
    }
    public bool TextSetFromWebDoucment
    {
      get { return _TextSetFromWebDoucment; }
      set { _TextSetFromWebDoucment = value; }
    }
    #endregion


    public NCWebContent WebContentForm
    {
      get
      {
        return ncWebContent1;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebWindow));
      this.ncWebContent1 = new NCWebContent();
      this.SuspendLayout();
      // 
      // ncWebContent1
      // 
      this.ncWebContent1.BackColor = System.Drawing.SystemColors.Control;
      this.ncWebContent1.Cursor = System.Windows.Forms.Cursors.Default;
      this.ncWebContent1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ncWebContent1.Location = new System.Drawing.Point(0, 0);
      this.ncWebContent1.Name = "ncWebContent1";
      this.ncWebContent1.ParentContentForm = null;
      this.ncWebContent1.Size = new System.Drawing.Size(554, 294);
      this.ncWebContent1.TabIndex = 0;
      // 
      // WebWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(554, 294);
      this.Controls.Add(this.ncWebContent1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "WebWindow";
      this.Text = "WebWindow";
      this.ResumeLayout(false);
    }

  }
}
