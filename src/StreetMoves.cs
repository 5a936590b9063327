/*
 * Scrolls road pieces toward negative z at the spawner's speed. Lane lines keep their own z and
 * wrap from -13 back to 16 until the first round starts. At the Cleaner trigger, lines are
 * destroyed once a round has started; otherwise the piece moves to one of eight random x values at
 * z = 13.
 */
using UnityEngine;

public class StreetMoves : MonoBehaviour {

	private CarSpawner carSpawner;

	public float[] posX;

	private bool linha;

	private float z;

	void Start () {
		GameObject carSpawnerObj = GameObject.Find("CarroSpawner");
		if (carSpawnerObj != null) {
			carSpawner = carSpawnerObj.GetComponent<CarSpawner>();
		}

		// Instantiate appends "(Clone)" to the name, so both placed and spawned lines match this
		// check.
		if(gameObject.name == "Linha(Clone)" || gameObject.name == "Linha") {
			linha = true;
			z = transform.position.z;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		if(linha) {
			z -= carSpawner.velocidade;
			transform.position = new Vector3(transform.position.x, transform.position.y, z);
            if (carSpawner.primeiraVez && z <= -13f) {
                z = 16;
            }
		} else {
			transform.position -= new Vector3(0,0,carSpawner.velocidade); //MOVIMENTO
		}
	}

	void OnTriggerEnter(Collider other)  {
		if(other.gameObject.name == "Cleaner") {
			if(linha && !carSpawner.primeiraVez) {
				Destroy(gameObject);
			} else {
				transform.position = new Vector3(posX[Random.Range(0,8)], transform.position.y, 13f);
			}
		}
	}
}
