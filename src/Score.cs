/*
 * Keeps the points, draws the in-game HUD, the pause overlay and the game-over panel, and pauses
 * the game. A point is added whenever a car tagged Carros enters this object's trigger. OnGUI
 * recomputes isStarting from the spawner on every GUI event and clears it at the end of each call.
 * On game over the best score is kept in PlayerPrefs, and Retry reactivates and restarts the
 * spawner.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Score : MonoBehaviour {

	public int pontos;

	public AudioClip pointSound;

	public AudioClip explosion;

	public GUIStyle style;
    public GUIStyle style2;
    public GUIStyle style3;

	public CarSpawner carSpawner;

	public bool isStarting;

	public Texture tabela;

	public Texture tutorial;

	private float width, height;

    public float dificuldadeGuardada;
    public float velocidadeGuardada;
    public PlayerMoving playerMoving;
    public PlayerMoving playerMoving2;
    public SunMoon sunMoon;
    public Texture pauseButton;
    public bool whilePaused;
    public Texture[] GUIPause;

    private float myTimer = 5;

	// Use this for initialization
	void Awake () {
		width = Screen.width;
		height = Screen.height;

		// Mixed cases, such as a wide but short screen, keep the font sizes already set on the
		// styles.
		if(width >= 1024 && height >= 640) {
			style.fontSize = 35;
            style3.fontSize = 35;
		}

		if(width <1024 && height <640) {
			style.fontSize = 25;
		}

		if(Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_GAME_ID");
		} else {
			Debug.Log("Platform not supported");
		}
	}


    void OnGUI() {

        if(carSpawner.startGame) {
    	    isStarting = true;
        }

        if(isStarting) {
            // Counts down from 5, once a frame on the repaint pass, and stops just below zero.
            if(myTimer >= 0 && Event.current.type == EventType.Repaint){
                myTimer -= Time.deltaTime;
            }

            if(myTimer <= 6) {
                GUI.Label(new Rect(width/15, height/10, 100, 100), "Score: " + pontos, style);
                if (!whilePaused) {
                    if (GUI.Button(new Rect(width/20, height/2000, width/8, height/6), pauseButton, style)) {
                        Pause(true);
                    }
    	       }

            }

            if(myTimer>=0 && myTimer <= 6) {
                GUI.DrawTexture(new Rect(width/10, height/1.45f, width/1.3f, height/5), tutorial);
            }
        }
        
    	if (whilePaused) {
           GUI.DrawTexture(new Rect(0, height/3.8f, width, height/2), GUIPause[1]);
           if(GUI.Button(new Rect(width / 5, height/3, width/5, height/3), GUIPause[0],style)) {
                Pause(false);
            }

            if(GUI.Button(new Rect(width / 1.5f, height/3, width/5, height/3), GUIPause[2],style)) {
                Application.Quit();
            }
    	}

    	if (carSpawner.endGame) {

    		// GetInt returns 0 when the key is missing, so the first finished round with any
    		// points sets a best score.
    		if(pontos > PlayerPrefs.GetInt("SaveHighScore")) {
    		    PlayerPrefs.SetInt("SaveHighScore", pontos);
    		}

    	    GUI.DrawTexture(new Rect(width/4.85f, height/3.8f, width/1.75f, height/2), tabela);

    		GUI.Label(new Rect(width/3.2f, height/3.3f, 100, 100), "Score", style);
    		GUI.Label(new Rect(width/3.2f, height/2.8f, 200, 100), "" + pontos, style);

    		GUI.Label(new Rect(width/3.2f, height/2, 100, 100), "Best", style);
    		GUI.Label(new Rect(width/3.2f, height/1.78f, 200, 100), "" + PlayerPrefs.GetInt("SaveHighScore"), style);

            if(GUI.Button(new Rect(width / 1.93f, height/2.7f, width/5, height/3), "Retry",style2)) {
                // TerminaJogo deactivated the spawner, and Unity cannot start coroutines on an
                // inactive object, so it is reactivated before ComecaJogo.
                carSpawner.gameObject.SetActive(true);
                carSpawner.ComecaJogo();
            }
    	}
    	isStarting = false;


    }

    /// <summary>
    /// Pausing saves and zeroes the spawner's step and speed, and sets timeScale to 0, which halts
    /// the spawner's WaitForSeconds waits. It also disables both player scripts and the referenced
    /// SunMoon. Unpausing restores the saved values. The pause button is drawn only while not
    /// paused, so pause and unpause calls alternate and the saved values are not overwritten with
    /// zeros.
    /// </summary>
    public void Pause (bool Pausado) {
        if(!Pausado) {
            Time.timeScale = 1;
            carSpawner.dificuldadeActual = dificuldadeGuardada;
            carSpawner.velocidade = velocidadeGuardada;
            playerMoving.enabled = true;
            playerMoving2.enabled = true;
            sunMoon.enabled = true;
            whilePaused = false;
        } else {
            dificuldadeGuardada = carSpawner.dificuldadeActual;
            velocidadeGuardada = carSpawner.velocidade;
            carSpawner.dificuldadeActual = 0;
            carSpawner.velocidade = 0;
            Time.timeScale = 0;
            playerMoving.enabled = false;
            playerMoving2.enabled = false;
            sunMoon.enabled = false;
            whilePaused = true;
        }
    }
	
	void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Carros") {
            // This count alone drives the level thresholds at 100 and 200 in CarSpawner.
            pontos++;
            GetComponent<AudioSource>().PlayOneShot(pointSound, 1);
        }
    }

    public void PlayExplosionSound () {
        GetComponent<AudioSource>().PlayOneShot(explosion, 1);
    }
}
