// Managed DirectX 1.1 の代役 (stand-in): Microsoft.DirectX.Direct3D。
// レンダラは作り直さない: Device は設定された値を保持するだけで何も描かない。
// Present は 1/60 秒のフレームの残りを待つ (Direct3D の既定の表示間隔が画面の更新を待つように)。
// Mesh.FromFile と TextureLoader.FromFile はファイルを読み、読めなければ GraphicsException を投げる。
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D {
  public enum DeviceType { Hardware }
  [Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20 }
  public enum SwapEffect { Discard }
  public enum DepthFormat { D24X8 }
  [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
  public enum LightType { Directional }
  public enum Blend { SourceAlpha, InvSourceAlpha }
  public enum MeshFlags { Managed }
  public enum ResultCode { DeviceLost = 1, DeviceNotReset }

  public class GraphicsException : DirectXException {
    public GraphicsException(string aMessage) : base(aMessage) { }
  }
  public class DeviceLostException : GraphicsException {
    public DeviceLostException() : base("device lost") { }
  }

  public class PresentParameters {
    public bool Windowed;
    public SwapEffect SwapEffect;
    public bool EnableAutoDepthStencil;
    public DepthFormat AutoDepthStencilFormat;
    public int BackBufferWidth;
    public int BackBufferHeight;
  }

  public struct Material {
    public Color Diffuse;
    public Color Ambient;
  }

  public struct ExtendedMaterial {
    public Material Material3D;
    public string TextureFilename;
  }

  public class Light {
    public LightType Type;
    public Vector3 Direction;
    public Color Diffuse;
    public Color Ambient;
    public bool Enabled;
    public void Update() { }
  }

  public class RenderStateManager {
    public bool ZBufferEnable;
    public bool Lighting;
    public bool NormalizeNormals;
    public bool AlphaBlendEnable;
    public Blend SourceBlend;
    public Blend DestinationBlend;
  }

  public class Transforms {
    public Matrix World;
    public Matrix View;
    public Matrix Projection;
  }

  public class Texture { }

  public class Device {
    Control mTarget;
    PresentParameters mPrm;
    Texture[] mTextures = new Texture[8];
    Stopwatch mClock = Stopwatch.StartNew();
    double mNextMs;

    public RenderStateManager RenderState = new RenderStateManager();
    public Light[] Lights = { new Light(), new Light(), new Light(), new Light(),
                              new Light(), new Light(), new Light(), new Light() };
    public Transforms Transform = new Transforms();
    public Material Material;
    public event EventHandler DeviceReset;

    public Device(int aAdapter, DeviceType aType, Control aRenderWindow, CreateFlags aFlags,
                  params PresentParameters[] aPrm) {
      mTarget = aRenderWindow;
      mPrm = aPrm[0];
    }

    // 0 のままの大きさは描画先のクライアント領域の大きさになる
    public PresentParameters PresentationParameters {
      get {
        if (mPrm.BackBufferWidth == 0) mPrm.BackBufferWidth = mTarget.ClientSize.Width;
        if (mPrm.BackBufferHeight == 0) mPrm.BackBufferHeight = mTarget.ClientSize.Height;
        return mPrm;
      }
    }

    public void SetTexture(int aStage, Texture aTexture) {
      mTextures[aStage] = aTexture;
    }
    /// <summary>
    /// Clear, BeginScene and EndScene do nothing in this stub; Direct3D clears and renders.
    /// </summary>
    public void Clear(ClearFlags aFlags, Color aColor, float aZ, int aStencil) { }
    public void BeginScene() { }
    public void EndScene() { }
    public void Present() {
      const double frameMs = 1000.0 / 60.0;
      double now = mClock.Elapsed.TotalMilliseconds;
      if (now < mNextMs) {
        Thread.Sleep((int)(mNextMs - now));
      }
      mNextMs = Math.Max(now, mNextMs) + frameMs;
    }
    /// <summary>
    /// Always reports a usable device here; Direct3D returns false while the device is lost.
    /// </summary>
    public bool CheckCooperativeLevel(out int aResult) {
      aResult = 0;
      return true;
    }
    public void Dispose() { }
    public void Reset(params PresentParameters[] aPrm) {
      mPrm = aPrm[0];
      if (DeviceReset != null) DeviceReset(this, EventArgs.Empty);
    }

    internal static byte[] read(string aFile) {
      try {
        return File.ReadAllBytes(aFile);
      } catch (IOException e) {
        throw new GraphicsException(e.Message);
      }
    }
  }

  public class Mesh {
    // X ファイルを読み、TextureFilename { "名前"; } ごとにマテリアルを一つ返す (無ければ既定のマテリアルを一つ)
    public static Mesh FromFile(string aFile, MeshFlags aFlags, Device aDevice, out ExtendedMaterial[] aMaterials) {
      byte[] data = Device.read(aFile);
      if (data.Length < 4 || Encoding.ASCII.GetString(data, 0, 4) != "xof ") {
        throw new GraphicsException(aFile + " is not an X file");
      }
      MatchCollection textures = Regex.Matches(Encoding.ASCII.GetString(data), "TextureFilename\\s*\\{\\s*\"([^\"]*)\"");
      aMaterials = new ExtendedMaterial[Math.Max(1, textures.Count)];
      for (int i = 0; i < textures.Count; i++) {
        aMaterials[i].TextureFilename = textures[i].Groups[1].Value;
      }
      return new Mesh();
    }
    /// <summary>
    /// Draws nothing in this stub.
    /// </summary>
    public void DrawSubset(int aSubset) { }
  }

  public static class TextureLoader {
    public static Texture FromFile(Device aDevice, string aFile) {
      Device.read(aFile);
      return new Texture();
    }
  }
}
