using UnityEngine;

public class UIManager : MonoBehaviour {

	[SerializeField]
	GameObject normalUI;

	// The dialogs hand back to the normal UI when they close.
	public void OnNomalUI(){
		normalUI.SetActive (true);
	}
}
