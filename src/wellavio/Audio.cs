/*
 * Plays one sound file through Windows MCI command strings sent to winmm: Play opens the file
 * under the alias song and starts it, and Stop, Pause and Close act on that alias. Their return
 * codes are ignored.
 */
using System.Runtime.InteropServices;

namespace wellavio
{
    public class Audio
    {
        [DllImport("winmm.dll")]
        private static extern int mciSendString(string lpstrCommand, string lpstrReturnString, int uReturnLength, int hwndCallback);

        public void Play(string FileName)
        {
            mciSendString("open \"" + FileName + "\" alias song", "", 0, 0);
            mciSendString("play song", "", 0, 0);
        }

        public void Stop()
        {
            mciSendString("stop song", "", 0, 0);
        }

        public void Pause()
        {
            mciSendString("pause song", "", 0, 0);
        }

        public void Close()
        {
            mciSendString("close song", "", 0, 0);
        }

        public Audio()
        {
        }
    }
}
