/*
 * Slides one object in from x=100 to x=0 and then holds it there. stStart moves at 3 units per
 * tick along y=0, and stEStart moves ten times slower along y=45. After init it waits in stNot
 * until a caller picks one of the two start states, as MySceneMaker does with stStart.
 */
namespace ActGame{
    class MyMaker : MySt{
        public const int stNot      = 0;
        public const int stStart    = 1;
        public const int stEStart   = 2;
        public const int stStop     = 3;

        float mVelX          = -3.0f;
        /// <summary>
        /// Slower speed used by stEStart: 100/0.3 means roughly 334 ticks to reach x=0, against 34
        /// ticks for stStart.
        /// </summary>
        float mVelEX         = -0.30f;

        Microsoft.DirectX.Vector3 mPos;
        Microsoft.DirectX.Vector3 mVel;
        float mSize          = 2.0f;

        public Microsoft.DirectX.Matrix getMat(){
            Microsoft.DirectX.Matrix mat = Microsoft.DirectX.Matrix.Scaling(mSize, mSize, mSize);
            mat.M41 = mPos.X;
            mat.M42 = mPos.Y;
            mat.M43 = mPos.Z;
            mat.M44 = 1.0f;
            return mat;
        }

        public void init(){
            // Only resets to stNot; the caller must set a start state to get any movement.
            setSt(stNot);
        }

        public void move(){
            switch (getSt()){
            case stNot:
                moveStNot();
                break;
            case stStart:
                moveStStart();
                break;
            case stEStart:
                moveStEStart();
                break;
            case stStop:
                moveStStop();
                break;
            }
        }

        private void moveStNot(){
            if (mStSub == 0){
                nextStSub();
            }else if (mStSub == 1){
            }
        }

        private void moveStStart(){
            if (mStSub == 0){
                mPos.X = 100.0f;
                mPos.Y = 0.0f;
                mPos.Z = 0.0f;
                mVel.X = mVelX;
                mVel.Y = 0.0f;
                mVel.Z = 0.0f;
                nextStSub();
            }else if (mStSub == 1){
                mPos += mVel;
                // Overshoot past 0 is clamped, so the object rests exactly at x=0 once it reaches
                // stStop.
                if (mPos.X < 0.0f){
                    mPos.X = 0.0f;
                    setSt(stStop);
                    moveStStop();
                }
            }
        }

        private void moveStEStart(){
            if (mStSub == 0){
                mPos.X = 100.0f;
                mPos.Y = 45.0f;
                mPos.Z = 0.0f;
                mVel.X = mVelEX;
                mVel.Y = 0.0f;
                mVel.Z = 0.0f;
                nextStSub();
            }else if (mStSub == 1){
                mPos += mVel;
                if (mPos.X < 0.0f){
                    mPos.X = 0.0f;
                    setSt(stStop);
                    moveStStop();
                }
            }
        }

        private void moveStStop(){
            if (mStSub == 0){
                nextStSub();
            }else if (mStSub == 1){
            }
        }
    }
}
