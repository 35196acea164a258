using UnityEngine;

// One per level in the level scene; inactive until GameController.Awake activates the current level's.
public class Mission : MonoBehaviour {
	public string levelStartMsg;
}
