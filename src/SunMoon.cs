/*
 * Runs a day-night cycle on two kinds of object. The object named Fundo swaps between day and
 * night every 35 seconds and blends its material color over 2 seconds, since t/2 reaches 1 at t =
 * 2; for the first 35 seconds it keeps the day color. Any other object falls 0.03 per frame from y
 * = 30 to -30, which takes 2000 frames, then restarts at the top, tinted white or corSol in turn.
 */
using UnityEngine;

public class SunMoon : MonoBehaviour {

    private Vector3 posicaoActual;
    
    private float velocidade = 0.03f;

    public Color corSol;

    public CarSpawner carSpawner;
    private bool fundo;
    public Color corDia;
    public Color corNoite;
    private float t;
    private bool comeca;
    private Renderer rend;


    
    private Vector3 posicaoInicial = new Vector3(-0.2f, 30, 25);

    private bool dia = true;
    
	// Use this for initialization
	void Awake () {
        rend = GetComponent<Renderer>();
        posicaoActual = posicaoInicial;
		
        if(gameObject.name == "Fundo") {
            fundo = true;
            rend.material.color = corDia;

        }
	}
	
	// Update is called once per frame
	void Update () {
        
            
        if(fundo) {
             if(t >= 35) {
                comeca = true;
                t = 0;
                if(!dia) {
                    dia = true;
                }
                else if (dia) {
                    dia = false;
                }
            }
            t += Time.deltaTime;
            if(comeca) {
                if(!dia) {
                    rend.material.color = Color.Lerp(corDia, corNoite, t/2);
                }
                else {
                    rend.material.color = Color.Lerp(corNoite, corDia, t/2);
                } 
            }
        
        } else {
            // The two cycles run independently: the background counts seconds, while this object
            // counts frames.
            transform.position = posicaoActual;
            posicaoActual -= new Vector3(0, velocidade, 0);
            if(posicaoActual.y <= -30) {
                posicaoActual = posicaoInicial;
                if(dia) {
                    gameObject.GetComponent<Renderer>().material.color = Color.white;
                    dia = false;
                }
                else {
                    gameObject.GetComponent<Renderer>().material.color = corSol;
                    dia = true;
                }
                
            }
        }
        
        

        
    }

}
