// Stand-in for the ad and in-app purchase service: it shows no ad and prints which one was asked
// for; every purchase is answered unpaid and nothing is granted.
using UnityEngine;

public class IntegrationManager {
	public static IntegrationManager Instance = new ();

	public void HideBanner () => Debug.Log ("ad: banner hidden");

	public void EveryLoadingScreen () => Debug.Log ("ad: loading screen");

	public void GameCompletePanel () => Debug.Log ("ad: game complete");

	public void GamePausePanel () => Debug.Log ("ad: pause");

	public void Purchase_NonConsumable (string productId) => Debug.Log ("purchase " + productId + ": unpaid");
}
