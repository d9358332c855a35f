/*
 * Draws the title mesh with whatever world transform the caller has set, and draws nothing while
 * the MyTitle is in stNot.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame
{
	class MyTitleDraw
	{
		private MyMesh mMesh;
		public bool load(Device aD3dDev)
		{
			mMesh = new MyMesh();
			mMesh.load("Media/Model/Title/title.x" ,aD3dDev);
			return true;
		}
		public void draw(Device aD3dDev , MyTitle aTitle)
		{
			if ( aTitle.getSt() != MyTitle.stNot )
			{
				mMesh.draw(aD3dDev);
			}
		}
	}
}
