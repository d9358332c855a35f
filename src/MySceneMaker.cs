/*
 * Plays the opening logo: the MyMaker object slides in, the scene waits, then a fade to black
 * runs. After that the scene sits in stNot and FrmMain moves on to the title. load must run before
 * init, move or draw, because each of them returns early otherwise. Each move first advances the
 * maker and the fade, then lets the scene state react to their new states.
 */
namespace ActGame{
    using System.Drawing;

    class MySceneMaker : MySt{
        public const int stNot   = 0;
        public const int stLogo  = 1;
        public const int stWait  = 2;
        public const int stFade  = 3;

        MyMakerDraw    makerDraw = new MyMakerDraw();
        MyMaker        maker     = new MyMaker();
        MyFadeDraw     fadeDraw  = new MyFadeDraw();
        MyFade         fade      = new MyFade();

        bool           loadFlg;

        int            count;
        /// <summary>
        /// Wait length: count must exceed 60, so the pause lasts 61 ticks.
        /// </summary>
        int            countMax  = 60;

        public bool load(Microsoft.DirectX.Direct3D.Device aD3dDev,
                         Microsoft.DirectX.DirectSound.Device aSndDev){

            loadFlg = true;

            if (!makerDraw.load(aD3dDev)){
                return false;
            }

            if (!fadeDraw.load(aD3dDev)){
                return false;
            }

            return true;
        }

        public void init(){
            if (!loadFlg) return;

            maker.init();
            // Starts the slide-in with stStart, which takes about 34 ticks to reach x=0.
            maker.setSt(MyMaker.stStart);

            // The fade starts in stNot here; stFade later restarts it in stNtoB.
            fade.init(MyFade.stNot, -10.0f, 30);
            setSt(stLogo);
        }

        public void move(MyKey aKey){
            if (!loadFlg) return;

            // The children move before the state check, so this tick's results are seen without a
            // one-tick delay.
            maker.move();
            fade.move();

            switch (getSt()){
            case stNot:
                moveStNot();
                break;
            case stLogo:
                moveStLogo();
                break;
            case stWait:
                moveStWait();
                break;
            case stFade:
                moveStFade();
                break;
            }
        }

        private void moveStNot(){
            if (mStSub == 0){
                nextStSub();
            }else if (mStSub == 1){
            }
        }

        private void moveStLogo(){
            if (mStSub == 0){
                nextStSub();
            }else if (mStSub == 1){
                // Leave the logo phase only when the maker has come to rest.
                if (maker.getSt() == MyMaker.stStop){
                    setSt(stWait);
                    moveStWait();
                }
            }
        }

        private void moveStWait(){
            if (mStSub == 0){
                count = 0;
                nextStSub();
            }else if (mStSub == 1){
                count++;
                if (count > countMax){
                    setSt(stFade);
                    moveStFade();
                }
            }
        }

        private void moveStFade(){
            if (mStSub == 0){
                fade.init(MyFade.stNtoB, -10.0f, 30);

                nextStSub();
            }else if (mStSub == 1){
                // The scene ends only once the fade reports stBlack, so the logo stays on screen
                // until the fade has finished.
                if (fade.getSt() == MyFade.stBlack){
                    setSt(stNot);
                    moveStNot();
                }
            }
        }

        public void draw(Microsoft.DirectX.Direct3D.Device aD3dDev){
            if (!loadFlg) return;

            // Clears the color to black and the depth to 1.0 every frame before drawing.
            aD3dDev.Clear(Microsoft.DirectX.Direct3D.ClearFlags.ZBuffer|
                          Microsoft.DirectX.Direct3D.ClearFlags.Target,
                          Color.Black, 1.0f, 0);

            // Camera at z=-100 looking at the origin, with +Y up.
            aD3dDev.Transform.View = Microsoft.DirectX.Matrix.LookAtLH(
                new Microsoft.DirectX.Vector3(0.0f, 0.0f, -100.0f),
                new Microsoft.DirectX.Vector3(0.0f, 0.0f, 0.0f),
                new Microsoft.DirectX.Vector3(0.0f, 1.0f, 0.0f));

            aD3dDev.Transform.World = maker.getMat();
            makerDraw.draw(aD3dDev, maker);

            // The fade is drawn after the maker.
            aD3dDev.Transform.World = fade.getMat();
            fadeDraw.draw(aD3dDev, fade);
        }
    }
}
