/*
 * Runs a burst effect as a cloud of 120 MyBomCMini particles owned by a MyBomC. MyBomC.init enters
 * stVis; its first move creates the particles, and each later move advances every particle and
 * checks whether any is still alive. A particle flies from its own origin at a random velocity,
 * pauses, then ends in stNot. When all have ended, the owner switches to stNot and empties its
 * list. The owner's getMat holds the shared scale and position.
 */
namespace ActGame {
    using System;
    using System.Collections.Generic;

    class MyBomCMini : MySt {
        public const int stNot  = 0;
        public const int stBom  = 1;
        public const int stStp  = 2;

        /// <summary>
        /// mVBom bounds each velocity component; mCntBom and mCntStp are frame counts for the
        /// flight and pause phases.
        /// </summary>
        float mVBom = 1.00f;
        int   mCntBom = 1000;
        int   mCntStp = 30;

        Microsoft.DirectX.Vector3 mPos;
        Microsoft.DirectX.Vector3 mVel;
        float mSize  = 1.0f;
        int   mCount;
        System.Random mRand;

        /// <summary>
        /// Uniform scale with the translation written into the fourth row, which equals Scaling
        /// times Translation in Direct3D's row-vector convention.
        /// </summary>
        public Microsoft.DirectX.Matrix getMat() {
            Microsoft.DirectX.Matrix mat;
            mat = Microsoft.DirectX.Matrix.Scaling(mSize, mSize, mSize);
            mat.M41 = mPos.X;
            mat.M42 = mPos.Y;
            mat.M43 = mPos.Z;
            mat.M44 = 1.0f;
            return mat;
        }

        /// <summary>
        /// Only records the shared Random and enters stBom; position and velocity are set on the
        /// first move.
        /// </summary>
        public void init(System.Random aRand) {
            mRand = aRand;
            setSt(stBom);
        }

        public void move() {
            switch (getSt()) {
            case stNot:
                moveStNot();
                break;
            case stBom:
                moveStBom();
                break;
            case stStp:
                moveStStp();
                break;
            }
        }

        public void moveStNot() {
            if (mStSub == 0) {
                nextStSub();
            } else if (mStSub == 1) {

            }
        }

        public void moveStBom() {
            if (mStSub == 0) {
                mCount = 0;

                mPos = new Microsoft.DirectX.Vector3(0.0f, 0.0f, 0.0f);
                // 2*v*r - v maps r in [0,1) to [-v,v) on each axis; with mVBom 1 and r = 0.75 the
                // component is 0.5.
                mVel = new Microsoft.DirectX.Vector3(
                    2.0f*mVBom*(float)mRand.NextDouble() - mVBom,
                    2.0f*mVBom*(float)mRand.NextDouble() - mVBom,
                    2.0f*mVBom*(float)mRand.NextDouble() - mVBom);
                nextStSub();
            } else if (mStSub == 1) {
                mPos += mVel;

                mCount += 1;
                // The counter passes 1000 after 1001 position updates, so each axis drifts at most
                // about 1001 local units before the pause.
                if (mCount > mCntBom) {
                    setSt(stStp);
                    moveStStp();
                }
            }
        }

        public void moveStStp() {
            if (mStSub == 0) {
                mCount = 0;
                nextStSub();
            } else if (mStSub == 1) {
                mCount += 1;
                // The pause lasts until the counter exceeds 30, i.e. 31 more ticks with the
                // position frozen.
                if (mCount > mCntStp) {
                    setSt(stNot);
                    moveStNot();
                }
            }
        }
    }

    class MyBomC : MySt {
        public const int stNot = 0;
        public const int stVis = 1;

        const int mMiniNum = 120;

        Microsoft.DirectX.Vector3 mPos;
        float mSize  = 7.0f;
        public List<MyBomCMini> mMiniList = new List<MyBomCMini>();

        /// <summary>
        /// One Random is shared by all particles, because separate Randoms made in quick succession
        /// could get the same time-based seed and identical velocities.
        /// </summary>
        System.Random mRand = new System.Random();

        public void setPos(Microsoft.DirectX.Vector3 aPos) {
            mPos = aPos;
        }

        public Microsoft.DirectX.Matrix getMat() {
            Microsoft.DirectX.Matrix mat;
            mat = Microsoft.DirectX.Matrix.Scaling(mSize, mSize, mSize);
            mat.M41 = mPos.X;
            mat.M42 = mPos.Y;
            mat.M43 = mPos.Z;
            mat.M44 = 1.0f;
            return mat;
        }

        public void init() {
            // Clearing here lets init restart an effect that is still running; the next move
            // refills the list.
            setSt(stVis);
            mMiniList.Clear();
        }

        public void move() {
            switch (getSt()) {
            case stNot:
                moveStNot();
                break;
            case stVis:
                moveStVis();
                break;
            }
        }

        private void moveStNot() {
            if (mStSub == 0) {
                mMiniList.Clear();
                nextStSub();
            } else if (mStSub == 1) {
            }
        }

        private void moveStVis() {
            if (mStSub == 0) {
                // Particles are only initialized here. Each one sets its velocity on its own first
                // move in the next tick, so nothing moves in this tick.
                for (int i = 0; i < mMiniNum; i++) {
                    MyBomCMini bomcmini = new MyBomCMini();

                    bomcmini.init(mRand);
                    mMiniList.Add(bomcmini);
                }
                nextStSub();
            } else if (mStSub == 1) {
                // Indexing up to mMiniNum relies on the list holding exactly mMiniNum entries,
                // filled in the step above.
                for (int i = 0; i < mMiniNum; i++) {
                    mMiniList[i].move();
                }

                bool live = false;
                // The effect stays alive while any particle is not yet in stNot; the scan stops at
                // the first one found.
                for (int i = 0; i < mMiniNum; i++) {
                    if (mMiniList[i].getSt() != MyBomCMini.stNot) {
                        live = true;
                        break;
                    }
                }
                if (!live) {
                    setSt(stNot);
                    moveStNot();
                }
            }
        }
    }
}
