/*
 * Splash screen: the logo slides down 3 pixels per frame from y = -300 until it passes a fifth of
 * the screen height, then the lettering appears, and after 4 seconds scene "cena1" loads.
 */
using UnityEngine;

public class Logotipo : MonoBehaviour {

	public Texture logo;
	private bool letras;
	public Texture letrasLogo;
	private float width, height;
	private float myTimer = 4f;
	private float posicaoY = -300f;



	void Awake () {
		width = Screen.width;
		height = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		myTimer -= Time.deltaTime;
		if(myTimer <= 0f) {
			Application.LoadLevel("cena1");
		}

		if(posicaoY <= Screen.height/5) {
			posicaoY += 3f;
		} else {
			letras = true;
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(width/2 - 129.5f, posicaoY, 249f, 195.5f), logo);
		if(letras) {
			GUI.Label(new Rect(width/2 - 198, height/2, 397 , 113), letrasLogo);
		}
		
	}
}
