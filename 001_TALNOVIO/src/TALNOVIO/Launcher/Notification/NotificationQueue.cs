using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TALNOVIO.NotificationBoxLib;

namespace TALNOVIO.Launcher.Notification
{
    /// <summary>
    /// Shows notification boxes one at a time, in the order they were queued. Every box takes the
    /// same place on screen, so the next one is shown only once the current one has closed.
    /// </summary>
    public class NotificationQueue
    {
        private Queue<NotificationBox> _boxes = new Queue<NotificationBox>();
        private NotificationBox _currentBox;

        public void Enqueue(NotificationBox notificationBox)
        {
            _boxes.Enqueue(notificationBox);

            if (_currentBox == null)
                ShowNext();
        }

        private void ShowNext()
        {
            _currentBox = null;

            if (_boxes.Count > 0)
            {
                _currentBox = _boxes.Dequeue();
                _currentBox.FormClosed += new FormClosedEventHandler(currentBox_FormClosed);
                _currentBox.Show();
            }
        }

        private void currentBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A box closes itself once it has faded out, or when its link is clicked.
            ((NotificationBox)sender).FormClosed -= new FormClosedEventHandler(currentBox_FormClosed);
            ShowNext();
        }
    }
}
