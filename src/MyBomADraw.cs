/*
 * Draws one shared bomb mesh once per entry in a MyBomA's mMiniList, and draws nothing while the
 * MyBomA is in stNot.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame
{
	class MyBomADraw
	{
		private MyMesh mMesh;
		public bool load(Device aD3dDev)
		{
			mMesh = new MyMesh();
			mMesh.load("Media/Model/Bom/bom_a.x" , aD3dDev);
			return true;
		}
		public void draw(Device aD3dDev , MyBomA aBomA)
		{
			if ( aBomA.getSt() != MyBomA.stNot)
			{
				Matrix tMat = aBomA.getMat();
				for( int i = 0 ; i < aBomA.mMiniList.Count ; i++)
				{
					// Row-vector order applies the entry's matrix first, so each entry is placed
					// relative to the MyBomA's position and facing.
					aD3dDev.Transform.World = ( aBomA.mMiniList[i].getMat() * tMat );
					mMesh.draw(aD3dDev );
				}
			}
		}
	}
}
