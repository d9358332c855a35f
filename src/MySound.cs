/*
 * Wraps a DirectSound secondary buffer loaded from a wave file. play and playLoop rewind to the
 * start first, so each call restarts the sound instead of continuing it.
 */
using Microsoft.DirectX.DirectSound;

namespace ActGame {
  public class MySound {
    SecondaryBuffer mBuffer;

    public bool load(Device aDev, string aWaveFile) {
      mBuffer = new SecondaryBuffer(aWaveFile, aDev);
      if (mBuffer != null) {
        return true;
      }
      return false;
    }
    public void play() {
      // Calls made before load do nothing, because mBuffer is still null.
      if (mBuffer != null) {
        mBuffer.SetCurrentPosition(0);
        mBuffer.Play(0, BufferPlayFlags.Default);
      }
    }
    public void playLoop() {
      if (mBuffer != null) {
        mBuffer.SetCurrentPosition(0);
        mBuffer.Play(0, BufferPlayFlags.Looping);
      }
    }
    public void stop() {
      if (mBuffer != null) {
        mBuffer.Stop();
      }
    }

  }
}
