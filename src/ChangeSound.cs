/*
 * Plays clips from Sounds through this object's AudioSource and remembers the last id. Id 0 is
 * treated apart from the others in both playing and stopping.
 */
using UnityEngine;
using System.Collections;

public class ChangeSound : MonoBehaviour {

	//効果音をまとめておくファイル
	public AudioClip[] Sounds;
	
	//再生用
	AudioSource _audioSource;
	
//------------------------------------------------------------
	//最初に一度だけ起動
	int _beforeId;
	void Start () {
		//指定無し
		_beforeId = 0;
		_audioSource = GetComponent<AudioSource>();
	}

//------------------------------------------------------------
	//引数と同じ番号の効果音が入っていたら、その音を再生
	public void PlaySound (int soundId , bool loop = false) {

		//ボリュームを戻しておく（止めている途中ならその処理もやめる）
		StopAllCoroutines();
		_audioSource.volume = 1.0F;

		//引数の要素番号が０かつ、前回がアイドリング音以外ならば発音しない
		if(soundId == 0 && _beforeId >= 1 && _audioSource.isPlaying){
			// Id 0 is not started while a sound with a higher id is still playing.
			return;
		}
		
		//音が入っていたら
		if(Sounds[soundId]){
		
			//ループ音声の場合
			// A looping sound plays as the source's clip, since one-shots ignore loop; a sound
			// without loop ends the loop of the one before it.
			_audioSource.loop = loop;
			if(loop){
				_audioSource.clip = Sounds[soundId];
				_audioSource.Play();
			}else{
				//再生
				_audioSource.PlayOneShot(Sounds[soundId]);
			}
		}

		//今回の番号を退避しておく
		_beforeId = soundId;
	}
	
//------------------------------------------------------------
	//再生中の音を停止させる
	public void StopSound () {

		//前回がアイドリング音以外ならば停止しない
		if(_beforeId >= 1 && _audioSource.isPlaying){
			// A stop only fades out when the last id was 0 or nothing is playing.
			return;
		}
			
		StartCoroutine(FadeOffSound());
	}

//------------------------------------------------------------
	//音を自然に止める処理とループ音の解除

	IEnumerator FadeOffSound () {

		for(int i = 1; i <= 10; i++){
			// Ten steps of 0.1 every 0.07 s bring the volume from 1 to 0 in about 0.7 s. PlaySound
			// ends the fade and resets it to 1.
			_audioSource.volume -= 0.1F;
			yield return new WaitForSeconds(0.07F);
		}
		
		_audioSource.loop = false;
		
		//停止
		_audioSource.Stop();
		yield break;	

	}
}
