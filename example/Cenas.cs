/*
 * Registers two scene builders with the engine and loads the splash, which holds one Logotipo with
 * its two textures. Cena1 creates the road, sky, title, score and both player cars, then wires
 * their cross-references. Three car templates and one line template are made, taken out of the
 * scene with Engine.Prefab and handed to the CarSpawner. Both players share the spawner and the
 * Score, and the Score points back at both players and the sun. Every position comes from the lane
 * table, the car height and the player depth, and every object with a box collider is made through
 * Objecto.
 */
using UnityEngine;

/// <summary>
/// The engine's part: builds the splash scene and "cena1" from the game's classes, as the Unity
/// scenes hold them. Art and sound are named blank placeholders.
/// </summary>
public static class Cenas {

	// The road runs toward -z; the left car's two lanes, then the right car's.
	static readonly float[] faixas = { 1.5f, 4.1f, 6.5f, 9f };
	/// <summary>
	/// yCarro is the height shared by the players, the spawn points and the Score box; zJogador is
	/// the depth of both player cars.
	/// </summary>
	const float yCarro = -2.84f, zJogador = -8f;

	public static void Iniciar() {
		// Reset clears the scene table, input queues, time and screen size, so the scenes are
		// registered only after it. A second call, as a test restart makes, starts again from time
		// 0.
		Engine.Reset();
		Engine.scenes["splash"] = Splash;
		Engine.scenes["cena1"] = Cena1;
		Engine.LoadScene("splash");
	}

	static void Splash() {
		Logotipo logotipo = new GameObject("Logotipo").AddComponent<Logotipo>();
		logotipo.logo = new Texture("logo");
		logotipo.letrasLogo = new Texture("letrasLogo");
	}

	static void Cena1() {
		CarSpawner spawner = new GameObject("CarroSpawner").AddComponent<CarSpawner>();
		// Lane index 0 puts the left car at x 1.5, and index 2 puts the right car at x 6.5.
		PlayerMoving esq = Jogador("CarEsq", 0);
		PlayerMoving dir = Jogador("CarDir", 2);
		Score score = Objecto("Score", new Vector3(5.3f, yCarro, -13f), new Vector3(20, 4, 1)).AddComponent<Score>();
		score.gameObject.AddComponent<AudioSource>();
		Objecto("Cleaner", new Vector3(5.3f, 0, -20f), new Vector3(60, 40, 1));

		GameObject fundo = new GameObject("Fundo");
		fundo.transform.position = new Vector3(5.3f, 0, 40);
		fundo.AddComponent<Renderer>();
		SunMoon ceu = fundo.AddComponent<SunMoon>();
		ceu.corDia = new Color(0.5f, 0.8f, 1f);
		ceu.corNoite = new Color(0.05f, 0.05f, 0.2f);
		SunMoon sol = new GameObject("Sol").AddComponent<SunMoon>();
		sol.corSol = new Color(1f, 0.85f, 0.2f);
		sol.gameObject.AddComponent<Renderer>().material.color = sol.corSol;

		Titulo titulo = new GameObject("Titulo").AddComponent<Titulo>();
		titulo.transform.position = new Vector3(5.3f, 3, 0);
		titulo.carSpawner = spawner;
		titulo.score = score;

		Objecto("Linha", new Vector3(2.8f, 2.21f, 5f), new Vector3(0.2f, 0.1f, 2)).AddComponent<StreetMoves>();
		StreetMoves arvore = Objecto("Arvore", new Vector3(-4f, 0, 10f), new Vector3(1, 4, 1)).AddComponent<StreetMoves>();
		arvore.posX = new float[] { -7f, -6f, -5f, -4f, 14.5f, 15.5f, 16.5f, 17.5f };

		spawner.carros = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject carro = Objecto("Carro" + (i + 1), new Vector3(), new Vector3(2, 2, 4));
			carro.tag = "Carros";
			carro.AddComponent<CarMoving>();
			// Engine.Prefab takes each template out of the object list, so the template never
			// updates or collides. Only its Instantiate clones, named like Carro1(Clone), take
			// part in play.
			spawner.carros[i] = Engine.Prefab(carro);
		}
		GameObject linha = Objecto("Linha", new Vector3(), new Vector3(0.2f, 0.1f, 2));
		linha.AddComponent<StreetMoves>();
		spawner.line = Engine.Prefab(linha);
		spawner.player1 = esq.gameObject;
		spawner.player2 = dir.gameObject;
		spawner.posicoesSpawn = new Vector3[4];
		for (int i = 0; i < 4; i++) {
			// Spawn points sit at z 16 in each lane; index 3, for example, gives (9, -2.84, 16),
			// well ahead of the players at z -8.
			spawner.posicoesSpawn[i] = new Vector3(faixas[i], yCarro, 16f);
		}
		spawner.score = score;
		spawner.velocidade = 0.2f;

		foreach (PlayerMoving jogador in new[] { esq, dir }) {
			jogador.carSpawner = spawner;
			jogador.score = score;
			jogador.bubble1 = new AudioClip("bubble1");
		}

		score.style = new GUIStyle { fontSize = 20 };
		score.style2 = new GUIStyle { fontSize = 20 };
		score.style3 = new GUIStyle { fontSize = 20 };
		score.carSpawner = spawner;
		score.tabela = new Texture("tabela");
		score.tutorial = new Texture("tutorial");
		score.playerMoving = esq;
		score.playerMoving2 = dir;
		score.sunMoon = sol;
		score.pauseButton = new Texture("pausa");
		score.GUIPause = new[] { new Texture("continuar"), new Texture("fundoPausa"), new Texture("sair") };
		score.pointSound = new AudioClip("ponto");
		score.explosion = new AudioClip("explosao");
	}

	static PlayerMoving Jogador(string nome, int faixa) {
		GameObject carro = Objecto(nome, new Vector3(faixas[faixa], yCarro, zJogador), new Vector3(2, 2, 4));
		carro.AddComponent<AudioSource>();
		PlayerMoving jogador = carro.AddComponent<PlayerMoving>();
		jogador.carPositions = new Vector3[4];
		for (int i = 0; i < 4; i++) {
			// Every player gets the same four lane points, all at its own depth and height.
			jogador.carPositions[i] = new Vector3(faixas[i], yCarro, zJogador);
		}
		return jogador;
	}

	static GameObject Objecto(string nome, Vector3 posicao, Vector3 tamanho) {
		GameObject objecto = new GameObject(nome);
		objecto.transform.position = posicao;
		// The box is centred on the object's position, and the engine reports a trigger to both
		// objects when two such boxes begin to overlap. The Cleaner, for instance, spans 60 across
		// at z -20.
		objecto.AddComponent<Collider>().size = tamanho;
		return objecto;
	}
}
