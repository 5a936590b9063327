/*
 * Draws a "Touch to Rock" text field until the spawner first reports startGame. From then on
 * isStarting stays true, and the title rises 0.08 per frame and is destroyed once above y = 6.
 */
using UnityEngine;

public class Titulo : MonoBehaviour {

	
	private Vector3 posicaoActual;

	

	private float velocidade = 0.08f;

	public CarSpawner carSpawner;

	private bool isStarting;

    public Score score;




	// Use this for initialization
	void Awake () {
		posicaoActual = transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {

		if(carSpawner.startGame) {
			isStarting = true;
		}

		if(isStarting) {
			if(posicaoActual.y <= 6) {
				transform.position = posicaoActual;
				posicaoActual += new Vector3(0, velocidade, 0);
			} else {
				Destroy(gameObject);
			}
		}
		
	}

    void OnGUI() {
        if(!isStarting) {
            // Uses Score's style3, whose font size Score.Awake may set.
            GUI.TextField(new Rect(Screen.width/2.2f, Screen.height/1.3f, 100, 100), "Touch to Rock", score.style3);
        }
    }
}
