// Managed DirectX 1.1 の代役 (stand-in): Microsoft.DirectX.DirectInput。
// キーボード機器は作り直さない: ウィンドウのある X ディスプレイ ($DISPLAY) のキーの状態を
// libX11 の XQueryKeymap で読む。フレームの間に押して離されたキー (xdotool key など) も
// 見落とさないよう、別の接続で数ミリ秒ごとに読んで次の GetCurrentKeyboardState まで押下を覚えておく。
// Unacquire でその読み取りを止め、Dispose でディスプレイへの接続を閉じる。
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Microsoft.DirectX.DirectInput {
  // 値は X の keysym (XKeysymToKeycode にそのまま渡す)
  public enum Key {
    A = 'a', B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    LeftArrow = 0xff51, UpArrow, RightArrow, DownArrow
  }

  public static class SystemGuid {
    /// <summary>
    /// A new random Guid each run in this stub; DirectInput's keyboard GUID is a fixed value.
    /// </summary>
    public static readonly Guid Keyboard = Guid.NewGuid();
  }

  public class InputException : DirectXException {
    public InputException(string aMessage) : base(aMessage) { }
  }

  // 押されているキーの集合
  public class KeyboardState {
    HashSet<Key> mKeys;

    public KeyboardState(IEnumerable<Key> aKeys) {
      mKeys = new HashSet<Key>(aKeys);
    }
    public bool this[Key aKey] {
      get { return mKeys.Contains(aKey); }
    }
  }

  public class Device {
    IntPtr mDisplay;
    byte[] mSeen = new byte[32];
    Dictionary<Key, int> mCodes = new Dictionary<Key, int>(); // キー → X のキーコード
    volatile bool mAcquired;

    /// <summary>
    /// The device GUID is ignored; every device reads the keyboard.
    /// </summary>
    public Device(Guid aDevice) { }

    public void Acquire() {
      mDisplay = open();
      mAcquired = true;
      foreach (Key key in Enum.GetValues(typeof(Key))) {
        mCodes[key] = XKeysymToKeycode(mDisplay, (UIntPtr)(uint)key);
      }
      IntPtr pollDisplay = open();
      Thread poll = new Thread(() => {
        byte[] keys = new byte[32];
        while (mAcquired) {
          XQueryKeymap(pollDisplay, keys);
          lock (mSeen) {
            for (int i = 0; i < keys.Length; i++) mSeen[i] |= keys[i];
          }
          Thread.Sleep(2);
        }
        XCloseDisplay(pollDisplay);
      });
      poll.IsBackground = true;
      poll.Start();
    }

    public void Unacquire() {
      mAcquired = false;
    }

    public void Dispose() {
      Unacquire();
      if (mDisplay != IntPtr.Zero) XCloseDisplay(mDisplay);
      mDisplay = IntPtr.Zero;
    }

    public KeyboardState GetCurrentKeyboardState() {
      byte[] keys = new byte[32];
      XQueryKeymap(mDisplay, keys);
      lock (mSeen) {
        for (int i = 0; i < keys.Length; i++) {
          keys[i] |= mSeen[i];
          mSeen[i] = 0;
        }
      }
      List<Key> down = new List<Key>();
      foreach (KeyValuePair<Key, int> code in mCodes) {
        if ((keys[code.Value / 8] & (1 << (code.Value % 8))) != 0) down.Add(code.Key);
      }
      return new KeyboardState(down);
    }

    static IntPtr open() {
      IntPtr display = XOpenDisplay(null);
      if (display == IntPtr.Zero) throw new InputException("cannot open the X display");
      return display;
    }

    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string aName);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr aDisplay);
    [DllImport("libX11.so.6")] static extern int XQueryKeymap(IntPtr aDisplay, byte[] aKeys);
    [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr aDisplay, UIntPtr aKeysym);
  }
}
