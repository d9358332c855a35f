/*
 * Runs the title screen: a fade-in, a choice between two menu entries held by a MyTAxis, and a
 * fade-out that ends in stNext or stEnd depending on that choice. load must be called first; until
 * then init, move and draw return at once. move updates the title, menu and fade before stepping
 * the scene state, so the handlers see this frame's fade state.
 */
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.Drawing;

namespace ActGame
{
	class MySceneTitle : MySt
	{
		public const int stNot = MySt.stNull;
		public const int stFIn = stNull + 1;
		public const int stSel = stFIn + 1;
		public const int stFOut = stSel + 1;
		public const int stNext = stFOut + 1;
		public const int stEnd = stNext + 1;
		
		private MyTitleDraw titleDraw = new MyTitleDraw();
		private MyTitle title = new MyTitle();
		private MyTAxisDraw taxisDraw = new MyTAxisDraw();
		private MyTAxis taxis = new MyTAxis();
		private MyFadeDraw fadeDraw = new MyFadeDraw();
		private MyFade fade = new MyFade();
		private MySound bgm = new MySound();
		private MySound curonSe = new MySound();
		private MySound curselSe = new MySound();
		
		private bool loadFlg;
		public bool load(Device aD3dDev , Microsoft.DirectX.DirectSound.Device aSndDev)
		{
			loadFlg = true;
			if ( titleDraw.load(aD3dDev) == false) return false;
			if ( taxisDraw.load(aD3dDev) == false) return false;
			if ( fadeDraw.load(aD3dDev) == false) return false;
			if ( bgm.load(aSndDev , "Media/Bgm/title.wav") == false) return false;
			if ( curonSe.load(aSndDev , "Media/Se/curon.wav") == false) return false;
			if ( curselSe.load(aSndDev , "Media/Se/cursel.wav") == false) return false;
			return true;
		}
		public void init()
		{
			if ( loadFlg == false )	return;
			title.init();
			taxis.init();
			
			fade.init(MyFade.stBlack ,-10.0f ,30 );
			setSt(stFIn);
			bgm.playLoop();
		}
		public void move(MyKey aKey)
		{
			if ( loadFlg == false )	return;
			title.move();
			taxis.move();
			fade.move();
			switch( getSt() )
			{
				case stNot :		moveStNot();		break;
				case stFIn :		moveStFIn(aKey);	break;
				case stSel :		moveStSel(aKey);	break;
				case stFOut :		moveStFOut();		break;
				// stNext and stEnd are end states: nothing here moves the scene out of them.
				case stNext :		moveStNot();		break;
				case stEnd :		moveStNot();		break;
			}
		}
		private void moveStNot()
		{
			if ( mStSub == stStart ) 	nextStSub();
			if ( mStSub == 1 )	{}
		}
		private void moveStFIn( MyKey aKey  )
		{
			if ( mStSub == stStart ) 
			{
				fade.init( MyFade.stBtoN , -10.0f , 30 );
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				// Waits for the fade to reach stNot, then starts stSel in the same frame.
				if ( fade.getSt() == MyFade.stNot )
				{
					setSt(stSel);
					moveStSel(aKey);
				}
			}
		}
		private void moveStSel( MyKey aKey )
		{
			
			if ( mStSub == 0)
			{
				taxis.setSt(MyTAxis.stHaji);
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				// Up and down both toggle between the two entries, since the menu has only stHaji
				// and stOwa.
				if ( aKey.getOn(aKey.keyUp )  == true ||
				     aKey.getOn(aKey.keyDn )  == true )
				{
					if ( taxis.getSt() == MyTAxis.stHaji )
					{
						taxis.setSt(MyTAxis.stOwa);
						curselSe.play();
					}else
					{
						taxis.setSt(MyTAxis.stHaji);
						curselSe.play();
					}
				}
				// Confirm is checked after the toggle, so a toggle and keyC in the same frame
				// confirm the newly chosen entry. The music stops when the fade-out begins.
				if ( aKey.getOn( aKey.keyC) == true )
				{
					setSt(stFOut);
					moveStFOut();
					bgm.stop();
					curonSe.play();
				}
			}
		}
		private void moveStFOut()
		{
			if ( mStSub == stStart )
			{
				fade.init(MyFade.stNtoB , -10.0f , 30);
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				if ( fade.getSt() == MyFade.stBlack )
				{
					// stHaji leads to stNext, and the other entry leads to stEnd.
					if ( taxis.getSt() == MyTAxis.stHaji )
					{
						setSt(stNext);
						moveStNot();
					}else
					{
						setSt(stEnd);
						moveStNot();
					}
				}
			}
		}
		public void draw(Device aD3dDev)
		{
			if ( loadFlg == false )	return;
			aD3dDev.Clear(ClearFlags.ZBuffer | ClearFlags.Target , System.Drawing.Color.Black , 1.0f , 0 );
			// Fixed camera 100 units out on -Z, looking at the origin with +Y up.
			Matrix vMat = Matrix.LookAtLH(	new Vector3(0,0,-100.0f) , new Vector3(0,0,0.0f) , new Vector3(0,1,0.0f));
			aD3dDev.Transform.View = vMat;
			// The inverse of the view matrix is the camera's own world matrix. Multiplying the
			// fade's camera-space matrix by it keeps the fade mesh fixed in front of the camera.
			Matrix camMat = vMat;
			camMat.Invert();
			aD3dDev.Transform.World = title.getMat();
			titleDraw.draw(aD3dDev ,title);
			aD3dDev.Transform.World = taxis.getMat();
			taxisDraw.draw( aD3dDev , taxis);
			aD3dDev.Transform.World = ( fade.getMatCam() * camMat );
			fadeDraw.draw( aD3dDev , fade);
		}
	}
}
