/*
 * Sets the RawImage texture of Images[imageId] to Texture[textureId]. Both indices must be within
 * their arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTexture : MonoBehaviour {
	
	//テクスチャ変更用オブジェクト
	public GameObject[] Images;
	
	//画像保管処
	public Texture2D[] Texture;
	
//------------------------------------------------------------
	//画像オブジェクト番号とテクスチャ番号で指定して変更する
	public void Change (int imageId ,int textureId) {

		Images[imageId].GetComponent<RawImage>().texture = Texture[textureId];

	}
}
