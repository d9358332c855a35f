// Managed DirectX 1.1 の代役 (stand-in): Microsoft.DirectX.DirectSound。
// サウンド機器は作り直さない: SecondaryBuffer は WAV ファイルを読み (読めなければ SoundException)、
// Play と Stop は標準出力に一行ずつ書く ("play Media/Se/curon.wav", "loop Media/Bgm/title.wav",
// "stop Media/Bgm/title.wav")。その一行がこの代役の音である。
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound {
  public enum CooperativeLevel { Priority }
  [Flags] public enum BufferPlayFlags { Default = 0, Looping = 1 }

  public class SoundException : DirectXException {
    public SoundException(string aMessage) : base(aMessage) { }
  }

  public class Device {
    public void SetCooperativeLevel(Control aOwner, CooperativeLevel aLevel) { }
    public void Dispose() { }
  }

  public class SecondaryBuffer {
    string mFile;

    public SecondaryBuffer(string aFile, Device aDevice) {
      byte[] data;
      try {
        data = File.ReadAllBytes(aFile);
      } catch (IOException e) {
        throw new SoundException(e.Message);
      }
      if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE") {
        throw new SoundException(aFile + " is not a WAV file");
      }
      mFile = aFile;
    }
    /// <summary>
    /// Ignored in this stub; DirectSound moves the play cursor.
    /// </summary>
    public void SetCurrentPosition(int aPosition) { }
    public void Play(int aPriority, BufferPlayFlags aFlags) {
      Console.WriteLine(((aFlags & BufferPlayFlags.Looping) != 0 ? "loop " : "play ") + mFile);
    }
    public void Stop() {
      Console.WriteLine("stop " + mFile);
    }
  }
}
