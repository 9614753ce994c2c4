/*
 * Shows a borderless pop-up notification driven by three timers. A Notify overload sets the title,
 * message, position and optionally the size and a callback object, then starts timerShow. On its
 * tick, timerShow moves the form and shows it, then starts timerStay. timerStay adds its interval
 * to a running total until StayTime is reached, and then starts timeClose, whose tick closes the
 * form. Closing raises Onclose and plays a slide-out animation lasting CloseTime milliseconds.
 * Hovering the body pauses the countdown, and clicking the link raises OnNotifyBack with the
 * stored object.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Bradavio.StockManager.Client
{
    public partial class frmNotify : Form
    {
        /// <summary>
        /// Flags passed to AnimateWindow are combined with bitwise OR. The closing animation uses
        /// AW_SLIDE, AW_HIDE and AW_VER_NEGATIVE.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool AnimateWindow( IntPtr whnd,int dwtime,int dwflag);

        public const int AW_HOR_POSITIVE =0x00000001;// 自左向右显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志被忽略。
        public const int AW_HOR_NEGATIVE =0x00000002;// 自右向左显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志被忽略
        public const int AW_VER_POSITIVE =0x00000004;// 自顶向下显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志被忽略
        public const int AW_VER_NEGATIVE =0x00000008;// 自下向上显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志被忽略
        public const int AW_CENTER =0x00000010;// 若使用了AW_HIDE标志，则使窗口向内重叠；否则向外扩展
        public const int AW_HIDE=0x00010000; //隐藏窗口
        public const int AW_ACTIVATE=0x00020000; //激活窗口。在使用了AW_HIDE标志后不要使用这个标志
        public const int AW_SLIDE=0x00040000; //使用滑动类型。缺省则为滚动动画类型。当使用AW_CENTER标志时，这个标志就被忽略
        public const int AW_BLEND=0x00080000; //使用淡出效果。只有当hWnd为顶层窗口的时候才可以使用此标志

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        public int ShowTime = 1000;
        public int StayTime = 3000;
        public int CloseTime = 1000;
        private int Fstaytime=0;
        private int Fleft = 100;
        private int Ftop = 100;
        object BackObject=null;

        public frmNotify()
        {
            InitializeComponent();
            // Default spot 200 px in from the right and bottom of the primary screen's working
            // area. Every Notify overload replaces it.
            Fleft = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - 200;
            Ftop = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - 200;
        }
        public void Notify(string title, string msg)
        {
            this.lblTitle.Text = title;
            this.lblLink.Text = msg;
            // Bottom-right placement: with a 1920×1040 working area and the 200×130 form, Fleft =
            // 1920-200-10 = 1710 and Ftop = 1040-130 = 910, leaving a 10 px gap on the right.
            Fleft = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width-10;
            Ftop = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            this.timerShow.Enabled = true;
        }
        public void Notify(string title, string msg, int left, int top)
        {
            this.lblTitle.Text = title;
            this.lblLink.Text = msg;
            Fleft = left;
            Ftop = top;
            this.timerShow.Enabled = true;
        }
        public void Notify(string title, string msg, int left, int top,int width,int height)
        {
            this.lblTitle.Text = title;
            this.lblLink.Text = msg;
            Fleft = left;
            Ftop = top;
            // Only the overloads that take a width and height resize the form. The others keep the
            // current size.
            this.Width = width;
            this.Height = height;
            this.timerShow.Enabled = true;
        }


        public void Notify(string title, string msg,object eventobject)
        {
            this.lblTitle.Text = title;
            this.lblLink.Text = msg;
            // This object is handed back in OnNotifyBack when the link is clicked. Overloads
            // without it leave BackObject unchanged.
            this.BackObject = eventobject;
            Fleft = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width-10;
            Ftop = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            this.timerShow.Enabled = true;
        }
        public void Notify(string title, string msg, int left, int top,object eventobject)
        {
            this.lblTitle.Text = title;
            this.lblLink.Text = msg;
            Fleft = left;
            Ftop = top;
            this.BackObject = eventobject;
            this.timerShow.Enabled = true;
        }
        public void Notify(string title, string msg, int left, int top, int width, int height, object eventobject)
        {
            this.lblTitle.Text = title;
            this.lblLink.Text = msg;
            Fleft = left;
            Ftop = top;
            this.Width = width;
            this.Height = height;
            this.BackObject = eventobject;
            this.timerShow.Enabled = true;
        }

        private void lblClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void timeClose_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it cannot call Close again while the closing animation
            // runs.
            timeClose.Enabled = false;
            this.Close();
        }

        private void frmNotify_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void timerShow_Tick(object sender, EventArgs e)
        {
            timerShow.Enabled = false;
            // The position is applied just before the form is shown, so the first frame appears at
            // the chosen spot.
            this.Left = Fleft;
            this.Top = Ftop;
            ShowWindow(this.Handle, 4);

            timerStay.Enabled = true;
        }

        private void timerStay_Tick(object sender, EventArgs e)
        {
            // The designer sets no Interval, so the WinForms default of 100 ms applies: with
            // StayTime 3000 this takes 30 ticks.
            Fstaytime +=timerStay.Interval;
            if(Fstaytime>=StayTime)
            {
                timeClose.Enabled = true;
                timerStay.Enabled = false;
            }
        }

        private void frmNotify_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Subscribers are told before the hide animation starts.
            if(Onclose!=null)
            {
                Onclose(this, e);
            }
            AnimateWindow(this.Handle, CloseTime, AW_SLIDE|AW_HIDE|AW_VER_NEGATIVE);
        }
        public event EventHandler Onclose;
        public event NotifyeventHandler OnNotifyBack;
        private void lblLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OnNotifyBack != null)
            {
                OnNotifyBack(sender, new NotifyEventArgs(BackObject));
            }
        }
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            // Index 1 is shown while the mouse is over the close picture and index 0 otherwise,
            // matching the key names set in the designer.
            if (imageList1.Images.Count > 0)
                pictureBox1.BackgroundImage = imageList1.Images[1];
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (imageList1.Images.Count > 0)
                pictureBox1.BackgroundImage = imageList1.Images[0];
        }

        private void panMain_MouseEnter(object sender, EventArgs e)
        {
            // This handler is also wired to the link and the title. Leaving re-enables timerStay
            // without resetting Fstaytime, so time already counted is kept.
            this.timerStay.Enabled = false;
        }

        private void panMain_MouseLeave(object sender, EventArgs e)
        {
            this.timerStay.Enabled = true;
        }
    }
}
