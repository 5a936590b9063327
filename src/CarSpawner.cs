/*
 * Runs each round. ComecaJogo resets state and starts two coroutines: one spawns a pair of cars at
 * an interval, the other lays two lane-line pieces every half second. Update grows the shared
 * speed and shrinks the interval by a per-frame step, and the step gets smaller at 100 and 200
 * points. Cars, lines and players read velocidade and endGame from here. TerminaJogo clears the
 * cars, zeroes the speed and deactivates this object, which halts its coroutines, and may then
 * show an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class CarSpawner : MonoBehaviour { //CRIA OS CARROS

	public float timeToStart = 3f;
	
	/// <summary>
	/// Seconds between car pairs; ComecaJogo resets it to 1 and Update lowers it every frame.
	/// </summary>
	private float tempo = 1f; //TEMPO REPETICAO CARROS
	
	public GameObject[] carros; //ARRAY CARROS
	public GameObject line;
	public GameObject player1;
	public GameObject player2;
	
	public Vector3[] posicoesSpawn; //POSICOES SPAWN
	
	private Vector3 posicao1 = new Vector3(2.8f,2.21f,16f);
	private Vector3 posicao2 = new Vector3(7.76f, 2.06f, 16f);

    public Score score;
	
	public float velocidade; //VELOCIDADE
	
	public bool startGame, endGame;

	private bool nivel2, nivel3;

	public float dificuldadeActual;

	private float dificuldade1 = 0.00005f; 
	private float dificuldade2 = 0.000025f;
	private float dificuldade3 = 0.00001f;

	public bool primeiraVez = true;

	// Use this for initialization
	void Start () {
        dificuldadeActual = 0f;
	}

	void Awake() {
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_GAME_ID");
		} else {
			Debug.Log("Platform not supported");
		}
	}
	
	// Update is called once per frame
	void Update () {
        

        // The step is applied per frame, not per second: with dificuldade1 at 0.00005, 1000 frames
        // raise velocidade from 0.3 to 0.35 and cut tempo from 1 to 0.95.
        tempo -= dificuldadeActual;
        velocidade += dificuldadeActual;

        // Once level 2 is reached and level 3 is not, 200 points swap in the smallest step.
        if(nivel2 && !nivel3) {
            if (score.pontos >= 200) {
                dificuldadeActual = dificuldade3;
                nivel3 = true;
            }
        }    

        // This runs after the level 3 block, so reaching 100 and 200 in the same frame still takes
        // one more frame before the smallest step applies.
        if(!nivel2) {
            if (score.pontos >= 100) {
                dificuldadeActual = dificuldade2;
                nivel2 = true;
            }            
        }

	}

	/// <summary>
	/// Also called from Retry. It resets speed, spawn interval, score, step and levels, and shows
	/// both player cars again.
	/// </summary>
	public void ComecaJogo() {
		primeiraVez = false;
		endGame = false;
		startGame = true;
		StartCoroutine(CarPosition());
		StartCoroutine(LinePosition());
		dificuldadeActual = dificuldade1;
		nivel2 = nivel3 = false;
		velocidade = 0.3f;
		score.pontos = 0;
		tempo = 1f;
		player1.SetActive(true);
		player2.SetActive(true);
	}

	public void TerminaJogo() {
		endGame = true;
		foreach(var car in GameObject.FindGameObjectsWithTag("Carros"))
		{
		    Destroy(car);
		}
		StopCoroutine("CarPosition");
		velocidade = 0;
		dificuldadeActual = 0;
		startGame = false;
		gameObject.SetActive(false);
		// Random.Range(0, 100) returns 0 to 99, so 31 of the 100 values pass, about a 31 percent
		// chance of an ad when one is ready, with the game paused while it shows.
		if(Random.Range(0, 100) <= 30 && Advertisement.isReady()) {
			ShowOptions options = new ShowOptions();
     		options.pause = true;
     		options.resultCallback = resultado => {
         	Debug.Log(resultado.ToString());
     		};
			Advertisement.Show(null, options);
		}
	}

	public IEnumerator CarPosition() { //SPAWN ALEATORIO CARROS
        yield return new WaitForSeconds(timeToStart);
        while(!endGame) {
            SpawnCars();
		    yield return new WaitForSeconds(tempo);
        }	
	}

	public IEnumerator LinePosition() {
        yield return new WaitForSeconds(0.5f);
        while(true) {
            Instantiate(line, posicao1, Quaternion.identity);
		    Instantiate(line, posicao2, Quaternion.identity);
		    yield return new WaitForSeconds(0.5f);
        }
        
	}
	
	void SpawnCars()
	{
		// Integer Random.Range excludes its maximum, so each car is one of carros[0..2]; the first
		// goes to spawn point 0 or 1, the second to 2 or 3.
		Instantiate (carros[Random.Range(0 , 3)], posicoesSpawn[Random.Range(0 , 2)], Quaternion.identity);
		Instantiate (carros[Random.Range(0 , 3)], posicoesSpawn[Random.Range(2 , 4)], Quaternion.identity);
	}
}
