/*
 * Hosts the game in a fixed-size window. initGrp creates the Direct3D device on the picture box,
 * the DirectSound and keyboard devices, and loads four scenes. After that, each call to Render
 * performs one frame: it polls the keyboard, advances the active scene, applies scene transitions
 * keyed on scnSt, then draws and presents. The graphics device is shared by every scene's load and
 * draw. Lost-device recovery goes through OnDeviceLostException and the DeviceReset handler.
 * Render does nothing until initGrp has created the device.
 */
namespace ActGame{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Microsoft.DirectX;
    using Microsoft.DirectX.Direct3D;

    using Microsoft.DirectX.DirectInput;

    public class FrmMain : System.Windows.Forms.Form{
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox renderTarget;

        /// <summary>
        /// Values for scnSt, which selects the scene that Render moves, checks for transitions and
        /// draws.
        /// </summary>
        const int stNot         = 0;
        const int stMaker       = 1;
        const int stTitle       = 2;
        const int stStage       = 3;
        const int stEnd         = 4;
        
        private Microsoft.DirectX.Direct3D.Device D3dDev;
        private Microsoft.DirectX.Direct3D.PresentParameters prePrm;

        private Microsoft.DirectX.DirectSound.Device SndDev;

        private Microsoft.DirectX.DirectInput.Device DInDev = null;
        private Microsoft.DirectX.DirectInput.KeyboardState DKeyState;
        MyKey myKey;

        int scnSt;
        MySceneMaker scnMaker;
        MySceneTitle scnTitle;
        MySceneStage scnStage;
        MySceneEnd scnEnd;

        /// <summary>
        /// Releases the keyboard (unacquired before disposal), the sound device and the Direct3D
        /// device. It skips any device that was never created because initGrp failed early or was
        /// never called.
        /// </summary>
        protected override void Dispose( bool disposing ){
            if( disposing && (components != null) ){
                components.Dispose();
            }
            if( disposing && (DInDev != null) ){
                DInDev.Unacquire();
                DInDev.Dispose();
            }
            if( disposing && (SndDev != null) ){
                SndDev.Dispose();
            }
            if( disposing && (D3dDev != null) ){
                D3dDev.Dispose();
            }
            base.Dispose( disposing );
        }

		private void InitializeComponent(){
			this.renderTarget = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.renderTarget)).BeginInit();
			this.SuspendLayout();
			// 
			// renderTarget
			// 
			this.renderTarget.Location = new System.Drawing.Point(12, 12);
			this.renderTarget.Name = "renderTarget";
			this.renderTarget.Size = new System.Drawing.Size(916, 579);
			this.renderTarget.TabIndex = 0;
			this.renderTarget.TabStop = false;
			// 
			// FrmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(940, 603);
			this.Controls.Add(this.renderTarget);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FrmMain";
			this.Text = "アクションゲーム";
			((System.ComponentModel.ISupportInitialize)(this.renderTarget)).EndInit();
			this.ResumeLayout(false);

		}

        public FrmMain(){
			InitializeComponent();
        }

        /// <summary>
        /// Returns false if any DirectX call throws a DirectXException. Fields created before the
        /// failure stay set and are released later by Dispose. Other exception types propagate to
        /// the caller.
        /// </summary>
        public bool initGrp(){
            try{
                prePrm = new PresentParameters();
                prePrm.Windowed = true;
                prePrm.SwapEffect = SwapEffect.Discard;
                // A 24-bit depth buffer with 8 unused bits is created automatically, and
                // OnResetDevice turns Z testing on.
                prePrm.EnableAutoDepthStencil = true;
                prePrm.AutoDepthStencilFormat = DepthFormat.D24X8;
                D3dDev = new Microsoft.DirectX.Direct3D.Device(0, Microsoft.DirectX.Direct3D.DeviceType.Hardware,
                                    renderTarget, CreateFlags.SoftwareVertexProcessing,
                                    prePrm);
                // Render states and lights are lost when the device is reset, so this handler
                // reapplies them after each Reset. It is also called once here because creating
                // the device does not raise the event.
                D3dDev.DeviceReset += new System.EventHandler(this.OnResetDevice);
                this.OnResetDevice(D3dDev, null);

                SndDev = new Microsoft.DirectX.DirectSound.Device();
                SndDev.SetCooperativeLevel(this, Microsoft.DirectX.DirectSound.CooperativeLevel.Priority);

                DInDev = new Microsoft.DirectX.DirectInput.Device(SystemGuid.Keyboard);
                DInDev.Acquire();
                myKey = new MyKey();
                myKey.init();

                // Every scene loads its resources up front, so switching scenes in Render only
                // needs init.
                scnMaker = new MySceneMaker();
                scnMaker.load(D3dDev, SndDev);
                scnTitle = new MySceneTitle();
                scnTitle.load(D3dDev, SndDev);
                scnStage = new MySceneStage();
                scnStage.load(D3dDev, SndDev);
                scnEnd = new MySceneEnd();
                scnEnd.load(D3dDev, SndDev);

                // Start on the maker scene. Its init has to follow its load, because
                // MySceneMaker.init returns early until load has run.
                scnSt = stMaker;
                scnMaker.init();
            }catch (DirectXException){
                return false;
            }

            return true;
        }

        void OnResetDevice(object sender, EventArgs e){
            D3dDev.RenderState.ZBufferEnable = true;
            D3dDev.Lights[0].Type = LightType.Directional;
            // Normalized (1,-1,1) is about (0.577,-0.577,0.577). In the left-handed space the
            // light points right, down and away from the camera.
            D3dDev.Lights[0].Direction = Vector3.Normalize(new Vector3(1.0f, -1.0f, 1.0f));
            D3dDev.Lights[0].Diffuse = Color.White;
            D3dDev.Lights[0].Ambient = Color.FromArgb(80, 80, 80);
            D3dDev.Lights[0].Enabled = true;
            D3dDev.Lights[0].Update();
            D3dDev.RenderState.Lighting = true;
            // The object classes build world matrices with uniform scales such as 0.25, 2, 3 and
            // 7, which change normal lengths. NormalizeNormals rescales the normals so lighting is
            // not brightened or dimmed by scale.
            D3dDev.RenderState.NormalizeNormals = true;
        }

        void SetupMatrices(){
           // Aspect comes from the back buffer, e.g. 916×579 gives about 1.58. This runs every
           // frame from Render, so the projection follows the buffer size after a reset.
           float aspect =
               (float)D3dDev.PresentationParameters.BackBufferWidth /
               (float)D3dDev.PresentationParameters.BackBufferHeight;

            // 45-degree vertical field of view with near plane 1 and far plane 1500. Geometry
            // outside that depth range is clipped.
            D3dDev.Transform.Projection =
                Matrix.PerspectiveFovLH((float)Math.PI/4.0f,
                                           aspect, 1.0f, 1500.0f);
        }

        public void Render(){
            if (D3dDev == null){
                return;
            }

            // The keyboard state is read once per frame and passed to every move call through
            // myKey.
            DKeyState = DInDev.GetCurrentKeyboardState();
            myKey.update(DKeyState);

            // Step one: advance the active scene by one tick.
            switch (scnSt){
            case stMaker:
                scnMaker.move(myKey);
                break;
            case stTitle:
                scnTitle.move(myKey);
                break;
            case stStage:
                scnStage.move(myKey);
                break;
            case stEnd:
                scnEnd.move(myKey);
                break;
            }

            // Step two: switch scenes when the active one reports its ending state. The new scene
            // is initialized and moved once right away, so it has already taken a step when it is
            // drawn in this same frame.
            switch (scnSt){
            case stMaker:
                if (scnMaker.getSt() == MySceneMaker.stNot){
                    scnSt = stTitle;
                    scnTitle.init();
                    scnTitle.move(myKey);
                }
                break;
            case stTitle:
                if (scnTitle.getSt() == MySceneTitle.stNext){
                    scnSt = stStage;
                    scnStage.init();
                    scnStage.move(myKey);
                }
                // Leaving from the title closes the form and returns before BeginScene, so no
                // frame is drawn.
                if (scnTitle.getSt() == MySceneTitle.stEnd){
                    this.Close();
                    return;
                }
                break;
            case stStage:
                // A stage ending in stNot goes on to the end scene; one ending in stNotO goes back
                // to the title.
                if (scnStage.getSt() == MySceneStage.stNot){
                    scnSt = stEnd;
                    scnEnd.init();
                    scnEnd.move(myKey);
                }
                if (scnStage.getSt() == MySceneStage.stNotO){
                    scnSt = stTitle;
                    scnTitle.init();
                    scnTitle.move(myKey);
                }
                break;
            case stEnd:
                if (scnEnd.getSt() == MySceneEnd.stNot){
                    scnSt = stTitle;
                    scnTitle.init();
                    scnTitle.move(myKey);
                }
                break;
            }

            // Step three: draw only the scene that is active now, which may have just changed
            // above.
            D3dDev.BeginScene();
            SetupMatrices();
            switch (scnSt){
            case stMaker:
                scnMaker.draw(D3dDev);
                break;
            case stTitle:
                scnTitle.draw(D3dDev);
                break;
            case stStage:
                scnStage.draw(D3dDev);
                break;
            case stEnd:
                scnEnd.draw(D3dDev);
                break;
            }
            D3dDev.EndScene();

            // Present throws DeviceLostException when the device is lost. The frame is dropped and
            // recovery is attempted.
            try{
                D3dDev.Present();
            }catch (DeviceLostException){
                OnDeviceLostException();
            }
        }

        private void OnDeviceLostException(){
            int CooperativeLevelResult;

            // CheckCooperativeLevel returns false while the device is unusable, and the out value
            // tells whether it can be reset now.
            if (!D3dDev.CheckCooperativeLevel(out CooperativeLevelResult)){
                if (CooperativeLevelResult == (int)Microsoft.DirectX.Direct3D.ResultCode.DeviceNotReset){
                    // Reset with the original parameters raises DeviceReset, which runs
                    // OnResetDevice to restore the light and render states.
                    D3dDev.Reset(prePrm);
                }
                else if (CooperativeLevelResult == (int)Microsoft.DirectX.Direct3D.ResultCode.DeviceLost){
                    // The device is still lost, so wait 20 ms to keep repeated Render calls from
                    // spinning; a later frame tries again.
                    System.Threading.Thread.Sleep(20);
                }
            }
        }
    }
}
