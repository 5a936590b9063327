/*
 * Controls one of the two player cars; the object named CarEsq is the left car. Each frame it bobs
 * the car vertically and eases it toward one of its two lane positions, and key presses or touches
 * on a screen half toggle the lane. The first 's' press or click starts the round, with the right
 * car calling ComecaJogo. endGame deactivates the car until ComecaJogo turns it back on.
 */
using UnityEngine;

public class PlayerMoving : MonoBehaviour {

	private float smooth = 15f; //VELOCIDADE SUAVIDADE VIRAR

	public CarSpawner carSpawner;

	private bool isCarRight; //DISNGUE CARROS

	private bool isStarting;

	private bool isRightTrack; //DISTINGUE LADOS

	/// <summary>
	/// Indices 0 and 1 are the left car's lanes and 2 and 3 the right car's; the even index is used
	/// while isRightTrack is true.
	/// </summary>
	public Vector3[] carPositions; //POSICÕES CARROS NOS DOIS LADOS

	private Vector3 posicaoActual;

	private float y;

	private bool isMovingUp = true;

    public AudioClip bubble1;

	private bool tempo;

    public Score score;

    private float myTimer = 2f;

	// Use this for initialization
	void Start () {
		if(gameObject.name == "CarEsq") {
			isRightTrack = true;
		} else {
			isCarRight = true;
			isRightTrack = true;
		}
		posicaoActual = transform.position;
		y = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {

		// The car first returns to the eased target, and then only y is replaced by the bob value.
		transform.position = posicaoActual;	
		// The bob reverses at -2.78 and -2.9 and moves 0.01 per frame, so a full up-and-down swing
		// takes about 24 frames.
		if(y >= -2.78) {
			isMovingUp = false;
		} 
		if(y <= -2.9f) {
			isMovingUp = true;
		}

		if(isMovingUp) {
			y += 0.01f;
		}
		if(!isMovingUp) {
			y -= 0.01f;
		}
		transform.position = new Vector3(transform.position.x, y, transform.position.z);

		if(isCarRight) { //VERIFICA SE E CARRO DIREITA OU ESQUERDA E MOVE
			if(isRightTrack) {
				// The Lerp factor is 15 times deltaTime, so at 60 fps the car closes a quarter of
				// its remaining distance each frame.
				posicaoActual = Vector3.Lerp(transform.position, carPositions[2], smooth * Time.deltaTime);
			} else {
				posicaoActual = Vector3.Lerp(transform.position, carPositions[3], smooth * Time.deltaTime);
			}
		} else {
			if(isRightTrack) {
                
				posicaoActual = Vector3.Lerp(transform.position, carPositions[0], smooth * Time.deltaTime);
                                
			} else {
				posicaoActual = Vector3.Lerp(transform.position, carPositions[1], smooth * Time.deltaTime);
			}
		}



        if (isStarting) {
            // Touch input waits 2 seconds after starting while key input works at once; myTimer is
            // never reset, so this delay happens only once.
            if(!tempo) {
                myTimer -= Time.deltaTime;
                if(myTimer <= 0f) {
                    tempo = true;
                }
            }

            if (Input.GetKeyDown("q")) {
		        if(!isCarRight) {
		            if(isRightTrack) {
                        isRightTrack = false;
                    }
                    else {
                        isRightTrack = true;
                    }
                    GetComponent<AudioSource>().PlayOneShot(bubble1, 1);
                
                }
		    }

		    if (Input.GetKeyDown("e")) {
		        if(isCarRight) {
		            if(isRightTrack) {
                        isRightTrack = false;
                    }
                    else {
                        isRightTrack = true;
                    }

                    GetComponent<AudioSource>().PlayOneShot(bubble1, 1);
		        }
		    }

            foreach(Touch touch in Input.touches) {
                if(tempo) {

                    if (touch.position.x > Screen.width/2 && touch.phase == TouchPhase.Began && isCarRight) {
		            if(isRightTrack) {
                        isRightTrack = false;
                    }
                    else {
                        isRightTrack = true;
                    }
                    GetComponent<AudioSource>().PlayOneShot(bubble1, 1);
		            }

                    if(touch.position.x < Screen.width/2) {
		                // Touch y is measured from the bottom, so this leaves out the top sixth of
		                // the screen, where Score draws its pause button.
		                if (touch.position.y < Screen.height/1.2f && touch.phase == TouchPhase.Began && !isCarRight) {
                            if(isRightTrack) {
                                isRightTrack = false;
                            }
                            else {
                                isRightTrack = true;
                            }

                            GetComponent<AudioSource>().PlayOneShot(bubble1, 1);
		                }
                    }
                }
            }
        }

		if(!isStarting) {
		    if (Input.GetKeyDown("s") || Input.GetMouseButtonDown(0)) {
		        // Only the right car starts the spawner, so one click calls ComecaJogo once even
		        // though both cars react to it.
		        if(isCarRight) {
		            carSpawner.ComecaJogo();
		        }
		        isStarting = true;

		    }
		}

		if(carSpawner.endGame) {
		    gameObject.SetActive(false);
		}
	
	}

	void OnTriggerEnter(Collider other)
    {
        // This only plays a sound; the round itself ends from CarMoving when a car hits this
        // object.
        if(other.gameObject.tag == "Carros") {
            score.PlayExplosionSound();
        }
    }
}
