// Stand-in for the global mouse and keyboard hook of the OS (UserActivityHook), with only the
// members SolsaTor calls. It reports pointer moves anywhere on the screen, polled, and key presses
// in the program's own windows.
using System.Drawing;
using System.Windows.Forms;

namespace SolsaTor
{
    /// <summary>
    /// Raises OnMouseActivity when the pointer has moved and KeyDown when a key goes down.
    /// </summary>
    public class UserActivityHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private Timer pollTimer = new Timer();
        private Point lastPosition = Control.MousePosition;

        public event MouseEventHandler OnMouseActivity;
        public event KeyEventHandler KeyDown;

        public UserActivityHook()
        {
            pollTimer.Interval = 100;
            pollTimer.Tick += new System.EventHandler(pollTimer_Tick);
            pollTimer.Start();
            Application.AddMessageFilter(this);
        }

        private void pollTimer_Tick(object sender, System.EventArgs e)
        {
            Point position = Control.MousePosition;
            if (position == lastPosition) return;
            lastPosition = position;
            if (OnMouseActivity != null)
                OnMouseActivity(this, new MouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0));
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && KeyDown != null)
                KeyDown(this, new KeyEventArgs((Keys)(int)m.WParam | Control.ModifierKeys));
            return false;
        }
    }
}
