/*
 * Moves a spawned car toward negative z each frame by the spawner's shared speed. It destroys the
 * car at the Cleaner trigger and ends the round through the spawner when the car touches either
 * player car.
 */
using UnityEngine;

public class CarMoving : MonoBehaviour {

    private CarSpawner carSpawner;
		
	void Awake () {
		GameObject carSpawnerObj = GameObject.Find("CarroSpawner");
		if (carSpawnerObj != null) {
			carSpawner = carSpawnerObj.GetComponent<CarSpawner>();
		}
	}

	// Update is called once per frame
	void Update () {
		transform.position -= new Vector3(0f, 0f, carSpawner.velocidade); //MOVIMENTO
	}

	void OnTriggerEnter(Collider other)  {
		if(other.gameObject.name == "Cleaner") {
			Destroy(gameObject);
		}
		if(other.transform.gameObject.name == "CarEsq" || other.transform.gameObject.name == "CarDir") {
			carSpawner.TerminaJogo();
		}
	}
}
