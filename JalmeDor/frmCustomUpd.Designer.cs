namespace JalmeDor
{
    public partial class frmCustomUpd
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
            this.promptpnl = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.OutBtn = new System.Windows.Forms.Button();
            this.lookbtn = new System.Windows.Forms.Button();
            this.pausebtn = new System.Windows.Forms.Button();
            this.Openfile = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.promptlbl = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.promptpnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // promptpnl
            // 
            this.promptpnl.Controls.Add(this.label1);
            this.promptpnl.Controls.Add(this.OutBtn);
            this.promptpnl.Controls.Add(this.lookbtn);
            this.promptpnl.Controls.Add(this.pausebtn);
            this.promptpnl.Controls.Add(this.Openfile);
            this.promptpnl.Controls.Add(this.progressBar1);
            this.promptpnl.Controls.Add(this.promptlbl);
            this.promptpnl.Dock = System.Windows.Forms.DockStyle.Top;
            this.promptpnl.Location = new System.Drawing.Point(0, 0);
            this.promptpnl.Name = "promptpnl";
            this.promptpnl.Size = new System.Drawing.Size(552, 128);
            this.promptpnl.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 11;
            // 
            // OutBtn
            // 
            this.OutBtn.Location = new System.Drawing.Point(460, 64);
            this.OutBtn.Name = "OutBtn";
            this.OutBtn.Size = new System.Drawing.Size(85, 23);
            this.OutBtn.TabIndex = 10;
            this.OutBtn.Text = "导出异常记录";
            this.OutBtn.UseVisualStyleBackColor = true;
            this.OutBtn.Visible = false;
            this.OutBtn.Click += new System.EventHandler(this.OutBtn_Click);
            // 
            // lookbtn
            // 
            this.lookbtn.Location = new System.Drawing.Point(370, 64);
            this.lookbtn.Name = "lookbtn";
            this.lookbtn.Size = new System.Drawing.Size(85, 23);
            this.lookbtn.TabIndex = 9;
            this.lookbtn.Text = "查看异常记录";
            this.lookbtn.UseVisualStyleBackColor = true;
            this.lookbtn.Visible = false;
            this.lookbtn.Click += new System.EventHandler(this.lookbtn_Click);
            // 
            // pausebtn
            // 
            this.pausebtn.Location = new System.Drawing.Point(472, 35);
            this.pausebtn.Name = "pausebtn";
            this.pausebtn.Size = new System.Drawing.Size(75, 23);
            this.pausebtn.TabIndex = 8;
            this.pausebtn.Text = "取消";
            this.pausebtn.UseVisualStyleBackColor = true;
            this.pausebtn.Visible = false;
            this.pausebtn.Click += new System.EventHandler(this.pause_Click);
            // 
            // Openfile
            // 
            this.Openfile.Location = new System.Drawing.Point(524, 6);
            this.Openfile.Name = "Openfile";
            this.Openfile.Size = new System.Drawing.Size(75, 23);
            this.Openfile.TabIndex = 7;
            this.Openfile.Text = "Open";
            this.Openfile.UseVisualStyleBackColor = true;
            this.Openfile.Visible = false;
            this.Openfile.Click += new System.EventHandler(this.button2_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.progressBar1.Location = new System.Drawing.Point(29, 35);
            this.progressBar1.MarqueeAnimationSpeed = 5;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(427, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Value = 5;
            this.progressBar1.Visible = false;
            // 
            // promptlbl
            // 
            this.promptlbl.Location = new System.Drawing.Point(27, 12);
            this.promptlbl.Name = "promptlbl";
            this.promptlbl.Size = new System.Drawing.Size(429, 20);
            this.promptlbl.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;            
            this.dataGridView1.Location = new System.Drawing.Point(0, 99);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(611, 70);
            this.dataGridView1.TabIndex = 9;           
            // 
            // frmCustomUpd
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 93);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.promptpnl);            
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomUpd";
            this.Text = "酷管家客户供应商上传";
            this.Load += new System.EventHandler(this.uploadForm_Load);
            this.Shown += new System.EventHandler(this.frmCustomUpd_Shown);
            this.Activated += new System.EventHandler(this.frmStockUpload_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.uploadForm_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.promptpnl.ResumeLayout(false);
            this.promptpnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion   

        private System.Windows.Forms.Panel promptpnl;
        private System.Windows.Forms.Label promptlbl;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button pausebtn;
        private System.Windows.Forms.Button Openfile;
        private System.Windows.Forms.Button OutBtn;
        private System.Windows.Forms.Button lookbtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}
