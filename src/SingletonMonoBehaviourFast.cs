using UnityEngine;

/// <summary>
/// Instance is set once in Awake, so each access is a plain static read with no lookup.
/// </summary>
public class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T> {

	public static T Instance { get; private set; }

	protected virtual void Awake () {
		Instance = (T)this;
	}
}
