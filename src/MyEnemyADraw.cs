/*
 * Picks one of the loaded enemy meshes from the enemy's state and draws it, and draws a separate
 * shadow mesh on request. Nothing is drawn for stNot.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyEnemyADraw
  {
    MyMesh mMeshIdo1;
    MyMesh mMeshIdo2;
    MyMesh mMeshDame;
    MyMesh mMeshAtk;
    MyMesh mMeshNeru;
    MyMesh mMeshKage;
    MyMesh mMeshHit;

    public bool load(Device aD3dDev)
    {
      mMeshIdo1 = new MyMesh();
      mMeshIdo2 = new MyMesh();
      mMeshDame = new MyMesh();
      mMeshAtk = new MyMesh();
      mMeshNeru = new MyMesh();
      mMeshKage = new MyMesh();
      mMeshHit = new MyMesh();
      mMeshIdo1.load("Media/Model/Buta/Buta_ido_1.x", aD3dDev);
      mMeshIdo2.load("Media/Model/Buta/Buta_ido_2.x", aD3dDev);
      mMeshDame.load("Media/Model/Buta/Buta_dame.x", aD3dDev);
      mMeshAtk.load("Media/Model/Buta/Buta_atk.x", aD3dDev);
      mMeshNeru.load("Media/Model/Buta/Buta_neru.x", aD3dDev);
      mMeshKage.load("Media/Model/Base/kage.x", aD3dDev);
      mMeshHit.load("Media/Model/Check/hit.x", aD3dDev);
      return true;
    }

    /// <summary>
    /// Sets no transform itself, so the mesh is placed by whatever world matrix is current on
    /// aD3dDev.
    /// </summary>
    public void draw(Device aD3dDev, MyEnemyA aEnemyA)
    {
      if (aEnemyA.getSt() == MyEnemyA.stNot)
      {
        return;
      }

      if (aEnemyA.getSt() == MyEnemyA.stNeru)
      {
        mMeshNeru.draw(aD3dDev);
      }
      // stOdrk reuses the damage mesh.
      if (aEnemyA.getSt() == MyEnemyA.stOdrk)
      {
        mMeshDame.draw(aD3dDev);
      }
      if (aEnemyA.getSt() == MyEnemyA.stAtk)
      {
        mMeshAtk.draw(aD3dDev);
      }
      if (aEnemyA.getSt() == MyEnemyA.stDame)
      {
        mMeshDame.draw(aD3dDev);
      }
      else if ((aEnemyA.getSt() == MyEnemyA.stIdo)||(aEnemyA.getSt() == MyEnemyA.stAtWk))
      {
        // mCount cycles 0..9 while walking, so counts 0-4 show the first walk frame and 5-9 the
        // second, swapping every five frames.
        if ((0 <= aEnemyA.getCount()) && (aEnemyA.getCount() <= 4))
        {
          mMeshIdo1.draw(aD3dDev);
        }
        else
        {
          mMeshIdo2.draw(aD3dDev);
        }
      }
    }
    /// <summary>
    /// Draws the shadow mesh in every state, stNot included.
    /// </summary>
    public void drawKage(Device aD3dDev, MyEnemyA aEnemyA)
    {
      mMeshKage.draw(aD3dDev);
    }
  }
}
