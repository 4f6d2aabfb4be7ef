// Plain stand-in for the car asset's camera: keeps the car that it follows.
using UnityEngine;

public class RCC_Camera : MonoBehaviour {
	public GameObject playerCar;

	public void SetPlayerCar(GameObject player) => playerCar = player;
}
