namespace Bradavio.StockManager.Client
{
    partial class frmNotify
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotify));
            this.timerShow = new System.Windows.Forms.Timer(this.components);
            this.timerStay = new System.Windows.Forms.Timer(this.components);
            this.timeClose = new System.Windows.Forms.Timer(this.components);
            this.panTop = new System.Windows.Forms.Panel();
            this.panTCenter = new System.Windows.Forms.Panel();
            this.panTRight = new System.Windows.Forms.Panel();
            this.panleTLeft = new System.Windows.Forms.Panel();
            this.panBottom = new System.Windows.Forms.Panel();
            this.panBCenter = new System.Windows.Forms.Panel();
            this.panBRight = new System.Windows.Forms.Panel();
            this.panBLeft = new System.Windows.Forms.Panel();
            this.panMiddle = new System.Windows.Forms.Panel();
            this.panMCenter = new System.Windows.Forms.Panel();
            this.panMain = new System.Windows.Forms.Panel();
            this.lblLink = new Bradavio.StockManager.Client.Mylinklabel();
            this.panTitle = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblClose = new Bradavio.StockManager.Client.MyLabel();
            this.lblTitle = new Bradavio.StockManager.Client.MyLabel();
            this.panMRight = new System.Windows.Forms.Panel();
            this.panMLeft = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panTop.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.panMiddle.SuspendLayout();
            this.panMCenter.SuspendLayout();
            this.panMain.SuspendLayout();
            this.panTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timerShow
            // 
            this.timerShow.Tick += new System.EventHandler(this.timerShow_Tick);
            // 
            // timerStay
            // 
            this.timerStay.Tick += new System.EventHandler(this.timerStay_Tick);
            // 
            // timeClose
            // 
            this.timeClose.Tick += new System.EventHandler(this.timeClose_Tick);
            // 
            // panTop
            // 
            this.panTop.Controls.Add(this.panTCenter);
            this.panTop.Controls.Add(this.panTRight);
            this.panTop.Controls.Add(this.panleTLeft);
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(0, 0);
            this.panTop.Margin = new System.Windows.Forms.Padding(0);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(200, 2);
            this.panTop.TabIndex = 0;
            // 
            // panTCenter
            // 
            this.panTCenter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panTCenter.BackgroundImage")));
            this.panTCenter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panTCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panTCenter.Location = new System.Drawing.Point(2, 0);
            this.panTCenter.Margin = new System.Windows.Forms.Padding(0);
            this.panTCenter.Name = "panTCenter";
            this.panTCenter.Size = new System.Drawing.Size(196, 2);
            this.panTCenter.TabIndex = 2;
            // 
            // panTRight
            // 
            this.panTRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panTRight.BackgroundImage")));
            this.panTRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panTRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panTRight.Location = new System.Drawing.Point(198, 0);
            this.panTRight.Margin = new System.Windows.Forms.Padding(0);
            this.panTRight.Name = "panTRight";
            this.panTRight.Size = new System.Drawing.Size(2, 2);
            this.panTRight.TabIndex = 1;
            // 
            // panleTLeft
            // 
            this.panleTLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panleTLeft.BackgroundImage")));
            this.panleTLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panleTLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panleTLeft.Location = new System.Drawing.Point(0, 0);
            this.panleTLeft.Margin = new System.Windows.Forms.Padding(0);
            this.panleTLeft.Name = "panleTLeft";
            this.panleTLeft.Size = new System.Drawing.Size(2, 2);
            this.panleTLeft.TabIndex = 0;
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.panBCenter);
            this.panBottom.Controls.Add(this.panBRight);
            this.panBottom.Controls.Add(this.panBLeft);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 128);
            this.panBottom.Margin = new System.Windows.Forms.Padding(0);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(200, 2);
            this.panBottom.TabIndex = 2;
            // 
            // panBCenter
            // 
            this.panBCenter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panBCenter.BackgroundImage")));
            this.panBCenter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBCenter.Location = new System.Drawing.Point(2, 0);
            this.panBCenter.Margin = new System.Windows.Forms.Padding(0);
            this.panBCenter.Name = "panBCenter";
            this.panBCenter.Size = new System.Drawing.Size(196, 2);
            this.panBCenter.TabIndex = 8;
            // 
            // panBRight
            // 
            this.panBRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panBRight.BackgroundImage")));
            this.panBRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panBRight.Location = new System.Drawing.Point(198, 0);
            this.panBRight.Margin = new System.Windows.Forms.Padding(0);
            this.panBRight.Name = "panBRight";
            this.panBRight.Size = new System.Drawing.Size(2, 2);
            this.panBRight.TabIndex = 7;
            // 
            // panBLeft
            // 
            this.panBLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panBLeft.BackgroundImage")));
            this.panBLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panBLeft.Location = new System.Drawing.Point(0, 0);
            this.panBLeft.Margin = new System.Windows.Forms.Padding(0);
            this.panBLeft.Name = "panBLeft";
            this.panBLeft.Size = new System.Drawing.Size(2, 2);
            this.panBLeft.TabIndex = 6;
            // 
            // panMiddle
            // 
            this.panMiddle.Controls.Add(this.panMCenter);
            this.panMiddle.Controls.Add(this.panMRight);
            this.panMiddle.Controls.Add(this.panMLeft);
            this.panMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMiddle.Location = new System.Drawing.Point(0, 2);
            this.panMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.panMiddle.Name = "panMiddle";
            this.panMiddle.Size = new System.Drawing.Size(200, 126);
            this.panMiddle.TabIndex = 3;
            // 
            // panMCenter
            // 
            this.panMCenter.Controls.Add(this.panMain);
            this.panMCenter.Controls.Add(this.panTitle);
            this.panMCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMCenter.Location = new System.Drawing.Point(2, 0);
            this.panMCenter.Margin = new System.Windows.Forms.Padding(0);
            this.panMCenter.Name = "panMCenter";
            this.panMCenter.Size = new System.Drawing.Size(196, 126);
            this.panMCenter.TabIndex = 5;
            // 
            // panMain
            // 
            this.panMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panMain.BackgroundImage")));
            this.panMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panMain.Controls.Add(this.lblLink);
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 28);
            this.panMain.Margin = new System.Windows.Forms.Padding(0);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(16, 8, 16, 16);
            this.panMain.Size = new System.Drawing.Size(196, 98);
            this.panMain.TabIndex = 1;
            this.panMain.MouseLeave += new System.EventHandler(this.panMain_MouseLeave);
            this.panMain.MouseEnter += new System.EventHandler(this.panMain_MouseEnter);
            // 
            // lblLink
            // 
            this.lblLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLink.Location = new System.Drawing.Point(16, 8);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(164, 74);
            this.lblLink.TabIndex = 0;
            this.lblLink.TabStop = true;
            this.lblLink.Text = "linkLabel1";
            this.lblLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLink_LinkClicked);
            this.lblLink.MouseEnter += new System.EventHandler(this.panMain_MouseEnter);
            this.lblLink.MouseLeave += new System.EventHandler(this.panMain_MouseLeave);
            // 
            // panTitle
            // 
            this.panTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panTitle.BackgroundImage")));
            this.panTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panTitle.Controls.Add(this.pictureBox1);
            this.panTitle.Controls.Add(this.lblClose);
            this.panTitle.Controls.Add(this.lblTitle);
            this.panTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTitle.Location = new System.Drawing.Point(0, 0);
            this.panTitle.Margin = new System.Windows.Forms.Padding(0);
            this.panTitle.Name = "panTitle";
            this.panTitle.Size = new System.Drawing.Size(196, 28);
            this.panTitle.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox1.Location = new System.Drawing.Point(170, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(26, 28);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.lblClose_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // lblClose
            // 
            this.lblClose.Location = new System.Drawing.Point(67, -2);
            this.lblClose.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblClose.Name = "lblClose";
            this.lblClose.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblClose.Size = new System.Drawing.Size(32, 36);
            this.lblClose.TabIndex = 1;
            this.lblClose.Text = "关闭";
            this.lblClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblClose.Visible = false;
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(196, 28);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "标题";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.MouseEnter += new System.EventHandler(this.panMain_MouseEnter);
            this.lblTitle.MouseLeave += new System.EventHandler(this.panMain_MouseLeave);
            // 
            // panMRight
            // 
            this.panMRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panMRight.BackgroundImage")));
            this.panMRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panMRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panMRight.Location = new System.Drawing.Point(198, 0);
            this.panMRight.Margin = new System.Windows.Forms.Padding(0);
            this.panMRight.Name = "panMRight";
            this.panMRight.Size = new System.Drawing.Size(2, 126);
            this.panMRight.TabIndex = 4;
            // 
            // panMLeft
            // 
            this.panMLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panMLeft.BackgroundImage")));
            this.panMLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panMLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panMLeft.Location = new System.Drawing.Point(0, 0);
            this.panMLeft.Margin = new System.Windows.Forms.Padding(0);
            this.panMLeft.Name = "panMLeft";
            this.panMLeft.Size = new System.Drawing.Size(2, 126);
            this.panMLeft.TabIndex = 3;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "close1.png");
            this.imageList1.Images.SetKeyName(1, "close2.png");
            // 
            // frmNotify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(200, 130);
            this.Controls.Add(this.panMiddle);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.panTop);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmNotify";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmNotify";
            this.TransparencyKey = System.Drawing.Color.Transparent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNotify_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNotify_FormClosed);
            this.panTop.ResumeLayout(false);
            this.panBottom.ResumeLayout(false);
            this.panMiddle.ResumeLayout(false);
            this.panMCenter.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            this.panTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer timerShow;
        private System.Windows.Forms.Timer timerStay;
        private System.Windows.Forms.Timer timeClose;
        private System.Windows.Forms.Panel panTop;
        private System.Windows.Forms.Panel panTCenter;
        private System.Windows.Forms.Panel panTRight;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Panel panleTLeft;
        private System.Windows.Forms.Panel panBCenter;
        private System.Windows.Forms.Panel panBRight;
        private System.Windows.Forms.Panel panBLeft;
        private System.Windows.Forms.Panel panMiddle;
        private System.Windows.Forms.Panel panMCenter;
        private System.Windows.Forms.Panel panMRight;
        private System.Windows.Forms.Panel panMLeft;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.Panel panTitle;
        private Mylinklabel lblLink;
        private MyLabel lblClose;
        private MyLabel lblTitle;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ImageList imageList1;


    }
}
