namespace Languages
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOptions = new System.Windows.Forms.Button();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnRemoveRows = new System.Windows.Forms.Button();
            this.btnRemoveLanguage = new System.Windows.Forms.Button();
            this.btnAddLanguage = new System.Windows.Forms.Button();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new Languages.CustomPanel();
            this.tlpTranslate = new System.Windows.Forms.TableLayoutPanel();
            this.btnTranslate = new System.Windows.Forms.Button();
            this.cboTranslate = new System.Windows.Forms.ComboBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblResults = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lnkSelectLanguage = new System.Windows.Forms.LinkLabel();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tlpTranslate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colComments});
            this.tlpMain.SetColumnSpan(this.dataGrid, 7);
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(13, 26);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(758, 451);
            this.dataGrid.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 195;
            // 
            // colComments
            // 
            this.colComments.HeaderText = "Comments";
            this.colComments.Name = "colComments";
            this.colComments.Width = 285;
            // 
            // btnOptions
            // 
            this.btnOptions.AutoSize = true;
            this.btnOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnOptions.Location = new System.Drawing.Point(13, 512);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(53, 23);
            this.btnOptions.TabIndex = 5;
            this.btnOptions.Text = "Options";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.AutoSize = true;
            this.btnGenerate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnGenerate.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnGenerate.Location = new System.Drawing.Point(72, 512);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(80, 23);
            this.btnGenerate.TabIndex = 4;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnImport
            // 
            this.btnImport.AutoSize = true;
            this.btnImport.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnImport.Location = new System.Drawing.Point(13, 483);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(53, 23);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnRemoveRows
            // 
            this.btnRemoveRows.AutoSize = true;
            this.btnRemoveRows.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveRows.Location = new System.Drawing.Point(329, 483);
            this.btnRemoveRows.Name = "btnRemoveRows";
            this.btnRemoveRows.Size = new System.Drawing.Size(93, 23);
            this.btnRemoveRows.TabIndex = 2;
            this.btnRemoveRows.Text = "Remove Row(s)";
            this.btnRemoveRows.UseVisualStyleBackColor = true;
            this.btnRemoveRows.Click += new System.EventHandler(this.btnRemoveRows_Click);
            // 
            // btnRemoveLanguage
            // 
            this.btnRemoveLanguage.AutoSize = true;
            this.btnRemoveLanguage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveLanguage.Location = new System.Drawing.Point(521, 483);
            this.btnRemoveLanguage.Name = "btnRemoveLanguage";
            this.btnRemoveLanguage.Size = new System.Drawing.Size(108, 23);
            this.btnRemoveLanguage.TabIndex = 1;
            this.btnRemoveLanguage.Text = "Remove Language";
            this.btnRemoveLanguage.UseVisualStyleBackColor = true;
            this.btnRemoveLanguage.Click += new System.EventHandler(this.btnRemoveLanguage_Click);
            // 
            // btnAddLanguage
            // 
            this.btnAddLanguage.AutoSize = true;
            this.btnAddLanguage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddLanguage.Location = new System.Drawing.Point(428, 483);
            this.btnAddLanguage.Name = "btnAddLanguage";
            this.btnAddLanguage.Size = new System.Drawing.Size(87, 23);
            this.btnAddLanguage.TabIndex = 0;
            this.btnAddLanguage.Text = "Add Language";
            this.btnAddLanguage.UseVisualStyleBackColor = true;
            this.btnAddLanguage.Click += new System.EventHandler(this.btnAddLanguage_Click);
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 7;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.dataGrid, 0, 1);
            this.tlpMain.Controls.Add(this.groupBox1, 3, 3);
            this.tlpMain.Controls.Add(this.btnRemoveRows, 3, 2);
            this.tlpMain.Controls.Add(this.btnAddLanguage, 4, 2);
            this.tlpMain.Controls.Add(this.btnOptions, 0, 3);
            this.tlpMain.Controls.Add(this.btnImport, 0, 2);
            this.tlpMain.Controls.Add(this.btnGenerate, 1, 3);
            this.tlpMain.Controls.Add(this.lnkSelectLanguage, 6, 0);
            this.tlpMain.Controls.Add(this.btnRemoveLanguage, 5, 2);
            this.tlpMain.Controls.Add(this.chkAuto, 1, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(784, 564);
            this.tlpMain.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.tlpMain.SetColumnSpan(this.groupBox1, 4);
            this.groupBox1.Controls.Add(this.tlpTranslate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(329, 512);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(442, 39);
            this.groupBox1.TabIndex = 11;
            // 
            // tlpTranslate
            // 
            this.tlpTranslate.BackColor = System.Drawing.Color.Transparent;
            this.tlpTranslate.ColumnCount = 5;
            this.tlpTranslate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTranslate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTranslate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTranslate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTranslate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpTranslate.Controls.Add(this.btnTranslate, 0, 0);
            this.tlpTranslate.Controls.Add(this.cboTranslate, 2, 0);
            this.tlpTranslate.Controls.Add(this.lblFrom, 1, 0);
            this.tlpTranslate.Controls.Add(this.lblResults, 3, 0);
            this.tlpTranslate.Controls.Add(this.picLogo, 4, 0);
            this.tlpTranslate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTranslate.Location = new System.Drawing.Point(0, 0);
            this.tlpTranslate.Name = "tlpTranslate";
            this.tlpTranslate.Padding = new System.Windows.Forms.Padding(5);
            this.tlpTranslate.RowCount = 1;
            this.tlpTranslate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTranslate.Size = new System.Drawing.Size(442, 39);
            this.tlpTranslate.TabIndex = 9;
            // 
            // btnTranslate
            // 
            this.btnTranslate.AutoSize = true;
            this.btnTranslate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnTranslate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnTranslate.Location = new System.Drawing.Point(8, 8);
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.Size = new System.Drawing.Size(61, 23);
            this.btnTranslate.TabIndex = 6;
            this.btnTranslate.Text = "Translate";
            this.btnTranslate.UseVisualStyleBackColor = true;
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // cboTranslate
            // 
            this.cboTranslate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboTranslate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTranslate.FormattingEnabled = true;
            this.cboTranslate.Location = new System.Drawing.Point(108, 8);
            this.cboTranslate.Name = "cboTranslate";
            this.cboTranslate.Size = new System.Drawing.Size(189, 21);
            this.cboTranslate.TabIndex = 7;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrom.Location = new System.Drawing.Point(75, 5);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(27, 29);
            this.lblFrom.TabIndex = 8;
            this.lblFrom.Text = "from";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblResults
            // 
            this.lblResults.AutoSize = true;
            this.lblResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResults.Location = new System.Drawing.Point(303, 5);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(51, 29);
            this.lblResults.TabIndex = 9;
            this.lblResults.Text = "results by";
            this.lblResults.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picLogo
            // 
            this.picLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLogo.Image = global::Languages.Properties.Resources.Logo_63x23_Dark;
            this.picLogo.Location = new System.Drawing.Point(360, 8);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(74, 23);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLogo.TabIndex = 10;
            this.picLogo.TabStop = false;
            this.picLogo.Click += new System.EventHandler(this.picLogo_Click);
            // 
            // lnkSelectLanguage
            // 
            this.lnkSelectLanguage.AutoSize = true;
            this.lnkSelectLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkSelectLanguage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lnkSelectLanguage.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkSelectLanguage.Location = new System.Drawing.Point(635, 0);
            this.lnkSelectLanguage.Name = "lnkSelectLanguage";
            this.lnkSelectLanguage.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.lnkSelectLanguage.Size = new System.Drawing.Size(136, 23);
            this.lnkSelectLanguage.TabIndex = 12;
            this.lnkSelectLanguage.TabStop = true;
            this.lnkSelectLanguage.Text = "Select Language";
            this.lnkSelectLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkSelectLanguage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelectLanguage_LinkClicked);
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkAuto.Location = new System.Drawing.Point(72, 483);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(80, 23);
            this.chkAuto.TabIndex = 13;
            this.chkAuto.Text = "Auto Import";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.CheckedChanged += new System.EventHandler(this.chkAuto_CheckedChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 564);
            this.Controls.Add(this.tlpMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(700, 525);
            this.Name = "MainForm";
            this.Text = "Language Resources";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tlpTranslate.ResumeLayout(false);
            this.tlpTranslate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGrid;
        private System.Windows.Forms.Button btnAddLanguage;
        private System.Windows.Forms.Button btnRemoveLanguage;
        private System.Windows.Forms.Button btnRemoveRows;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.Button btnTranslate;
        private System.Windows.Forms.ComboBox cboTranslate;
        private System.Windows.Forms.Label lblFrom;
        private CustomPanel groupBox1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.LinkLabel lnkSelectLanguage;
        private System.Windows.Forms.TableLayoutPanel tlpTranslate;
        private System.Windows.Forms.Label lblResults;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComments;
    }
}
