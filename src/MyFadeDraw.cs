/*
 * Draws a fade mesh in black with an opacity that follows a MyFade, and draws nothing while the
 * fade is in stNot.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;

namespace ActGame
{
	class MyFadeDraw
	{
		private MyMesh mMesh;
		private Material mMate;
		public bool load(Device aD3dDev)
		{
			mMesh = new MyMesh();
			mMesh.load("Media/Model/Base/fade.x" , aD3dDev);
			mMate = new Material();
			return true;
		}
		public void draw(Device aD3dDev , MyFade aFade)
		{
			if ( aFade.getSt() != MyFade.stNot) 
			{
				aD3dDev.RenderState.AlphaBlendEnable = true;
				aD3dDev.RenderState.SourceBlend = Blend.SourceAlpha;
				aD3dDev.RenderState.DestinationBlend = Blend.InvSourceAlpha;
				// getAlpha must stay within 0 to 1. It is scaled to 0..255 (0.5 gives 127), and
				// FromArgb rejects anything outside that range.
				mMate.Diffuse = System.Drawing.Color.FromArgb((int)(aFade.getAlpha()*255) , 0 , 0 , 0);
				mMesh.drawColor(aD3dDev , mMate);
				aD3dDev.RenderState.AlphaBlendEnable = false;
			}
		}
	}
}
