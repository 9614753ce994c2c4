/*
 * Tracks the frmNotify pop-up windows the client shows. Each Notify overload creates a window,
 * hooks its close and callback events, shows it and adds it to NotifyList, and a closing window
 * removes itself from the list. Overloads without a position stack each new window on top of the
 * last one still listed, while the others place it where the caller says. A window's callback
 * reaches OnBackNotify subscribers either through Onbackobject or through a direct subscription,
 * depending on the overload.
 */
using System;
using System.Collections.Generic;

namespace Bradavio.StockManager.Client
{
    public class NotifyManage
    {
        private List<frmNotify> NotifyList;
        public NotifyManage()
        {
            NotifyList = new List<frmNotify>();
        }

        public event NotifyeventHandler OnBackNotify;

        public void Notify(string title, string msg)
        {
            frmNotify tempfrmNotify = new frmNotify();
            tempfrmNotify.Onclose += new EventHandler(OnFrmNotifyClose);
            // Goes through Onbackobject, which reads OnBackNotify at the moment the window calls
            // back, so later subscribers are included.
            tempfrmNotify.OnNotifyBack += new NotifyeventHandler(Onbackobject);
            // Example: if the last window has Top 600 and Height 120, the new one is shown at Top
            // 480 with the same Left, directly above it. With no window open, the overload without
            // coordinates is used.
            if (NotifyList.Count > 0)
            {
                int top = NotifyList[NotifyList.Count - 1].Top - NotifyList[NotifyList.Count - 1].Height;
                tempfrmNotify.Notify(title, msg, NotifyList[NotifyList.Count - 1].Left, top);
            }
            else
            {
                tempfrmNotify.Notify(title, msg);
            }
            NotifyList.Add(tempfrmNotify);
        }

        public void Notify(string title, string msg, int left, int top)
        {
            frmNotify tempfrmNotify = new frmNotify();
            tempfrmNotify.Onclose += new EventHandler(OnFrmNotifyClose);
            // Adds only the handlers OnBackNotify holds right now. Handlers added to this manager
            // later are not reached by this window, and nothing is added if it has none.
            tempfrmNotify.OnNotifyBack += OnBackNotify;
            tempfrmNotify.Notify(title, msg, left, top);
            NotifyList.Add(tempfrmNotify);
        }

        public void Notify(string title, string msg, int left, int top, int width, int height)
        {
            frmNotify tempfrmNotify = new frmNotify();
            tempfrmNotify.Onclose += new EventHandler(OnFrmNotifyClose);
            tempfrmNotify.OnNotifyBack += OnBackNotify;
            tempfrmNotify.Notify(title, msg, left, top, width, height);
            NotifyList.Add(tempfrmNotify);
        }

        public void Notify(string title, string msg, object Obj)
        {
            frmNotify tempfrmNotify = new frmNotify();
            tempfrmNotify.Onclose += new EventHandler(OnFrmNotifyClose);
            tempfrmNotify.OnNotifyBack += new NotifyeventHandler(Onbackobject);
            if (NotifyList.Count > 0)
            {
                int top = NotifyList[NotifyList.Count - 1].Top - NotifyList[NotifyList.Count - 1].Height;
                tempfrmNotify.Notify(title, msg, NotifyList[NotifyList.Count - 1].Left, top, Obj);
            }
            else
            {
                tempfrmNotify.Notify(title, msg, Obj);
            }
            NotifyList.Add(tempfrmNotify);
        }

        public void Notify(string title, string msg, int left, int top, object Obj)
        {
            frmNotify tempfrmNotify = new frmNotify();
            tempfrmNotify.Onclose += new EventHandler(OnFrmNotifyClose);
            tempfrmNotify.OnNotifyBack += OnBackNotify;

            tempfrmNotify.Notify(title, msg, left, top, Obj);
            NotifyList.Add(tempfrmNotify);
        }

        public void Notify(string title, string msg, int left, int top, int width, int height, object Obj)
        {
            frmNotify tempfrmNotify = new frmNotify();
            tempfrmNotify.Onclose += new EventHandler(OnFrmNotifyClose);
            tempfrmNotify.OnNotifyBack += OnBackNotify;

            tempfrmNotify.Notify(title, msg, left, top, width, height, Obj);
            NotifyList.Add(tempfrmNotify);
        }

        private void OnFrmNotifyClose(object sender, EventArgs e)
        {
            // The sender is the window raising Onclose; removing it means the next stacked window
            // is placed against whichever window is now last in the list.
            NotifyList.Remove((frmNotify)sender);
            GC.Collect();
        }

        private void Onbackobject(object sender, NotifyEventArgs e)
        {
            if (OnBackNotify != null)
            {
                OnBackNotify(sender, e);
            }
        }
    }
}
