/*
 * Positions and enables reused effect objects by fixed index: 0 and 1 for an attack, 1 alone for
 * damage, 2 and 3 for the two smoke kinds with a sound, and 4 for a level-up. Because each object
 * is reused, a new call moves an effect that may still be showing.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

	[SerializeField]
	private GameObject[] effects;
	
	public void AttackEffect(Vector3 vec){
		effects [0].transform.position = vec;
		effects [1].transform.position = vec;
		effects [0].SetActive (true);
		effects [1].SetActive (true);
	}
	
	public void DamageEffect(Vector3 vec){
		effects [1].transform.position = vec;
		effects [1].SetActive (true);
	}

	public void SmokeEffect(Vector3 vec){
		SingletonMonoBehaviourFast<GameManager>.Instance.SmokeSE();
		effects [2].transform.position = vec;
		effects [2].SetActive (true);
	}
	public void SmokeEffectBlack(Vector3 vec){
		SingletonMonoBehaviourFast<GameManager>.Instance.SmokeSE();
		effects [3].transform.position = vec;
		effects [3].SetActive (true);
	}

	public void LvEffect(Vector2 vec){
		// The Vector2 is widened to a Vector3 with z set to 0.
		effects [4].transform.position = vec;
		effects [4].SetActive (true);
	}
}
