/*
 * Loads the player's pose meshes, a shadow mesh and a hit mesh, then picks one pose mesh to draw
 * each frame from the player's state. Neither draw nor drawKage sets Transform.World, so the
 * caller must set the world matrix before each call. Walking states switch between two meshes
 * according to the player's counter. Call load before drawing, since every mesh field is created
 * there.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame{
class MyPlayerDraw{

  MyMesh mMeshDown1;
  MyMesh mMeshDown2;
  MyMesh mMeshIdo1;
  MyMesh mMeshIdo2;
  MyMesh mMeshJump;
  MyMesh mMeshShot;
  MyMesh mMeshTati;

  MyMesh mMeshKuri;

  MyMesh mMeshKage;

  MyMesh mMeshHit;

  public bool load(Device aD3dDev){
    mMeshDown1 = new MyMesh();
    mMeshDown2 = new MyMesh();
    mMeshIdo1 = new MyMesh();
    mMeshIdo2 = new MyMesh();
    mMeshJump = new MyMesh();
    mMeshShot = new MyMesh();
    mMeshTati = new MyMesh();
    mMeshKuri = new MyMesh();
    mMeshKage = new MyMesh();
    mMeshHit = new MyMesh();

    // Each mesh is a separate file; the pose chosen in draw decides which one is rendered.
    mMeshDown1.load("Media/Model/Player/Human_down_1.x" , aD3dDev);
    mMeshDown2.load("Media/Model/Player/Human_down_2.x" , aD3dDev);
    mMeshIdo1.load("Media/Model/Player/Human_ido_1.x" , aD3dDev);
    mMeshIdo2.load("Media/Model/Player/Human_ido_2.x" , aD3dDev);
    mMeshJump.load("Media/Model/Player/Human_jump.x" , aD3dDev);
    mMeshShot.load("Media/Model/Player/Human_shot.x" , aD3dDev);
    mMeshTati.load("Media/Model/Player/Human_tati.x" , aD3dDev);
    mMeshKuri.load("Media/Model/Player/Human_kuri.x" , aD3dDev);
    mMeshKage.load("Media/Model/Base/kage.x" , aD3dDev);
    mMeshHit.load("Media/Model/Check/hit.x", aD3dDev);

    return true;
  }

  public void draw(Device aD3dDev , MyPlayer aPlayer){
    // States not matched below, other than stNot, draw nothing.
    if(aPlayer.getSt() != MyPlayer.stNot){
      if(aPlayer.getSt() == MyPlayer.stTati){
        mMeshTati.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stJump){
        mMeshJump.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stDame){
        // stDame and stOki share mMeshDown1; only stDown uses mMeshDown2.
        mMeshDown1.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stDown){
        mMeshDown2.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stOki){
        mMeshDown1.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stShot){
        mMeshShot.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stKuri){
        mMeshKuri.draw(aD3dDev);
      }else if(aPlayer.getSt() == MyPlayer.stIdo || aPlayer.getSt() == MyPlayer.stAtWk){
        // Counts 0 to 4 show mMeshIdo1, and any other count, negative included, shows mMeshIdo2;
        // e.g. 3 gives Ido1 and 7 gives Ido2.
        if(0 <= aPlayer.getCount() && aPlayer.getCount() <= 4){
          mMeshIdo1.draw(aD3dDev);
        }else{
          mMeshIdo2.draw(aD3dDev);
        }
      }
    }
  }

  /// <summary>
  /// The shadow is drawn for every state except stNot, whatever the pose.
  /// </summary>
  public void drawKage(Device aD3dDev , MyPlayer aPlayer){
    if(aPlayer.getSt() != MyPlayer.stNot){
      mMeshKage.draw(aD3dDev);
    }
  }
}}
