/*
 * Tracks a state number and a sub-step counter that nextStSub advances.
 */
using System.Windows.Forms;

namespace ActGame 
{
	class MySt 
	{
		public const int stNull = 0;
		public const int stStart = 0;
		public int mSt;
		public int mStSub;

		public void setSt(int aSt)
		{
			mSt = aSt;
			// Resetting here makes sub-steps count from zero within each new state.
			mStSub =0;
		}
		public int getSt() { return mSt; }
		public void nextStSub()
		{
			mStSub ++;
		}
	}
}
