// Stand-in for the PocketChange rewards-shop plugin: it logs the two calls that VehicleSelect makes.
// No shop is rebuilt.
using UnityEngine;

public static class PocketChangeAndroid
{
	public static void DisplayNotification() { Debug.Log("PocketChange DisplayNotification"); }

	public static void OpenShop() { Debug.Log("PocketChange OpenShop"); }
}
