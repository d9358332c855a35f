/*
 * Loads one enemy type's meshes and draws the mesh that fits the enemy's state, plus a shadow.
 * Callers set the world transform before each call.
 */
namespace ActGame {
	// 敵Ｂ描画クラス
	class MyEnemyBDraw {
		MyMesh mMeshIdo1;
		MyMesh mMeshIdo2;
		MyMesh mMeshDame;
		MyMesh mMeshAtk;

		MyMesh mMeshKage;
		MyMesh mMeshHit;

		// 読込み
		public bool load(Microsoft.DirectX.Direct3D.Device aD3dDev) {
			mMeshIdo1 = new MyMesh();
			mMeshIdo2 = new MyMesh();
			mMeshDame = new MyMesh();
			mMeshAtk = new MyMesh();

			mMeshKage = new MyMesh();
			mMeshHit = new MyMesh();

			// There is no failure path here: the method returns true once all six loads have run.
			mMeshIdo1.load("Media/Model/Tori/Tori_ido_1.x", aD3dDev);
			mMeshIdo2.load("Media/Model/Tori/Tori_ido_2.x", aD3dDev);
			mMeshDame.load("Media/Model/Tori/Tori_dame.x", aD3dDev);
			mMeshAtk.load("Media/Model/Tori/Tori_atk.x", aD3dDev);

			mMeshKage.load("Media/Model/Base/kage.x", aD3dDev);
			mMeshHit.load("Media/Model/Check/hit.x", aD3dDev);
			return true;
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="aD3dDev">Ｄ３Ｄデバイス</param>
		/// <param name="aEnemyB">敵Ｂデータ</param>
		public void draw(Microsoft.DirectX.Direct3D.Device aD3dDev,
										 MyEnemyB aEnemyB) {
			// stNot draws nothing, and so does any state not tested below.
			if (aEnemyB.getSt() != MyEnemyB.stNot) {
				if (aEnemyB.getSt() == MyEnemyB.stAtk) {
					mMeshAtk.draw(aD3dDev);
				}
				if (aEnemyB.getSt() == MyEnemyB.stDame) {
					mMeshDame.draw(aD3dDev);
				}
				if (aEnemyB.getSt() == MyEnemyB.stStp ||
					aEnemyB.getSt() == MyEnemyB.stIdo ||
					aEnemyB.getSt() == MyEnemyB.stAtWk) {
					// Counts 0 to 4 show the first walking mesh. Any other count, negative
					// included, shows the second.
					if (0 <= aEnemyB.getCount() &&
						aEnemyB.getCount() <= 4) {
						mMeshIdo1.draw(aD3dDev);
					} else {
						mMeshIdo2.draw(aD3dDev);
					}
				}
			}
		}

		/// <summary>
		/// 影描画
		/// </summary>
		/// <param name="aD3dDev">Ｄ３Ｄデバイス</param>
		/// <param name="aEnemyB">敵Ｂデータ</param>
		public void drawKage(Microsoft.DirectX.Direct3D.Device aD3dDev,
												 MyEnemyB aEnemyB) {
			// The shadow is drawn whatever the enemy's state, even stNot.
			mMeshKage.draw(aD3dDev);
		}
	};
}
