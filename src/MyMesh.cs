/*
 * Loads a model file with its materials and textures, then draws it subset by subset. It draws
 * either with its own materials or with one supplied material. load must run before either draw
 * method, since both index the arrays it fills.
 */
using System.IO;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX.DirectSound;

namespace ActGame {
	// メッシュクラス
	public class MyMesh {
		private Mesh		meshObject;
		private Material[]  meshMaterials;
		private Texture[]   meshTextures;

		// 読込み
		public bool load(string aFileName, Microsoft.DirectX.Direct3D.Device aDevice) {
			ExtendedMaterial[] materials;
			// メッシュ作成
			meshObject = Mesh.FromFile(aFileName, MeshFlags.Managed, aDevice, out materials);
			// テクスチャの数作成
			meshMaterials = new Material[materials.Length];
			meshTextures = new Texture[materials.Length];
			// メッシュから抽出したマテリアルを登録
			for (int i = 0; i < materials.Length; i++) {
				meshMaterials[i] = materials[i].Material3D;
				// Ambient is copied from Diffuse so that ambient light tints each subset with its
				// own colour.
				meshMaterials[i].Ambient = meshMaterials[i].Diffuse;
				// テクスチャが存在するとき登録
				if ((materials[i].TextureFilename != null) &&
					(materials[i].TextureFilename != string.Empty)) {
					// Xファイルの保存場所を切り取り
					string s = Path.GetDirectoryName(aFileName);
					// Texture names are resolved against the model file's folder. A subset without
					// a texture keeps a null entry, which the draw methods pass to SetTexture.
					meshTextures[i] = TextureLoader.FromFile(aDevice, Path.Combine(s, materials[i].TextureFilename));
				}
			}
			// There is no false return; any load problem comes from the loader calls above.
			return true;
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="aDevice">Ｄ３Ｄデバイス</param>
		public void draw(Microsoft.DirectX.Direct3D.Device aDevice) {
			// マテリアル数に応じて色をDirect3Dに登録して描画
			for (int i = 0; i < meshMaterials.Length; i++) {
				// Subset i is drawn with material i and texture i, so the arrays must keep the
				// order the file gave.
				aDevice.Material = meshMaterials[i];
				aDevice.SetTexture(0, meshTextures[i]);
				meshObject.DrawSubset(i);
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="aDevice">Ｄ３Ｄデバイス</param>
		public void drawColor(Microsoft.DirectX.Direct3D.Device aDevice, Material aMate) {
			// マテリアル数に応じて色をDirect3Dに登録して描画
			for (int i = 0; i < meshMaterials.Length; i++) {
				// The given material replaces every subset's own material, while the textures
				// stay.
				aDevice.Material = aMate;
				aDevice.SetTexture(0, meshTextures[i]);
				meshObject.DrawSubset(i);
			}
		}
	};
}
