using UnityEngine;

public class ObjManager : MonoBehaviour {

	[SerializeField]
	Transform[] stageObjs;

	[SerializeField]
	Transform player;

	[SerializeField]
	EffectManager effectManager;

	[SerializeField]
	ComboManager comboManager;

	[SerializeField]
	DialogManager dialogManager;

	// The special attack hits every object on the stage, each hit counting in the combo.
	public void OnSPAttack(){
		foreach (var obj in stageObjs) {
			effectManager.AttackEffect (obj.position);
			comboManager.combo ();
		}
	}

	public void StartEnemyAttack(){
		effectManager.DamageEffect (player.position);
		dialogManager.EndEACutIn ();
	}
}
