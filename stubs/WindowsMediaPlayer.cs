// Stand-in for the Windows Media Player control (AxWMPLib.AxWindowsMediaPlayer, WMPLib), with only
// the members SolsaTor calls. It renders nothing: a file that exists "plays" for a few seconds and
// then ends; a missing file is a media error.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    /// <summary>
    /// Play states, with the values of the real control.
    /// </summary>
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsMediaEnded = 8
    }

    /// <summary>
    /// The transport controls.
    /// </summary>
    public interface IWMPControls
    {
        void play();
        void pause();
        void stop();
    }
}

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class _WMPOCXEvents_MediaErrorEvent
    {
        public object pMediaObject;

        public _WMPOCXEvents_MediaErrorEvent(object pMediaObject)
        {
            this.pMediaObject = pMediaObject;
        }
    }

    public delegate void _WMPOCXEvents_MediaErrorEventHandler(object sender, _WMPOCXEvents_MediaErrorEvent e);

    /// <summary>
    /// The player: a black area that names the file and its play state.
    /// </summary>
    public class AxWindowsMediaPlayer : Control, WMPLib.IWMPControls
    {
        /// <summary>
        /// How long an existing file "plays", in milliseconds.
        /// </summary>
        private const int PlayLength = 3000;

        private string url = "";
        private WMPLib.WMPPlayState state = WMPLib.WMPPlayState.wmppsUndefined;
        private Timer endTimer = new Timer();

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_MediaErrorEventHandler MediaError;

        public AxWindowsMediaPlayer()
        {
            this.BackColor = Color.Black;
            this.ForeColor = Color.White;
            endTimer.Interval = PlayLength;
            endTimer.Tick += delegate { SetState(WMPLib.WMPPlayState.wmppsMediaEnded); };
        }

        /// <summary>
        /// The file to play. Setting it starts playback, as the real control's autoStart does.
        /// </summary>
        public string URL
        {
            get { return url; }
            set
            {
                endTimer.Stop();
                url = value;
                ((WMPLib.IWMPControls)this).play();
            }
        }

        public WMPLib.WMPPlayState playState
        {
            get { return state; }
        }

        public WMPLib.IWMPControls Ctlcontrols
        {
            get { return this; }
        }

        void WMPLib.IWMPControls.play()
        {
            if (!File.Exists(url))
            {
                SetState(WMPLib.WMPPlayState.wmppsStopped);
                if (MediaError != null) MediaError(this, new _WMPOCXEvents_MediaErrorEvent(url));
                return;
            }
            // Unlike the real control, a paused file plays its full length again.
            SetState(WMPLib.WMPPlayState.wmppsPlaying);
        }

        void WMPLib.IWMPControls.pause()
        {
            if (state == WMPLib.WMPPlayState.wmppsPlaying) SetState(WMPLib.WMPPlayState.wmppsPaused);
        }

        void WMPLib.IWMPControls.stop()
        {
            SetState(WMPLib.WMPPlayState.wmppsStopped);
        }

        /// <summary>
        /// The end timer runs only while playing.
        /// </summary>
        private void SetState(WMPLib.WMPPlayState newState)
        {
            endTimer.Enabled = newState == WMPLib.WMPPlayState.wmppsPlaying;
            if (state == newState) return;
            state = newState;
            Invalidate();
            if (PlayStateChange != null) PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Path.GetFileName(url) + "  " + state, Font, new Point(8, 8), ForeColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) endTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
