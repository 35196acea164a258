/*
 * Holds the player's input switch, which PlayerControls turns off and on, logging each change.
 */
using UnityEngine;

public class ComponentPlayer : MonoBehaviour {
	public PlayerControls Controls = new ();
}

public class PlayerControls {
	public bool InputEnabled = true;

	public void DisableInput () {
		InputEnabled = false;
		Debug.Log ("player input off");
	}

	public void EnableInput () {
		InputEnabled = true;
		Debug.Log ("player input on");
	}
}
