/*
 * Plays the game through the scenes the start builds, with one test for each job. The jobs are the
 * splash timing, the title, starting a run, the traffic of car pairs and lines, lane changes,
 * scoring and the tutorial, rising speed, crashes, the best-score board and Retry, pause, the sky
 * cycle and ads. Time advances by whole 1/60 s frames, so Run(1f) is 60 frames. The inherited
 * seeds fix which lanes the cars take.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, played through the scenes the start builds.</summary>
public class Trabalhos : Partida {

	static int Contar(string nome) {
		return Engine.objects.Count(g => g.name == nome);
	}

	[Fact]
	public void Splash_slides_the_logo_down_shows_the_lettering_and_loads_cena1_after_4_s() {
		Comandos.Executar("wait 1");
		// One second into the splash, the logo's top edge is at y -120, still above the screen.
		Assert.Equal(-120, GUI.drawn.Find(d => d.What == "logo").Rect.y);
		Assert.False(Desenhou("letrasLogo"));
		Comandos.Executar("wait 2");
		Assert.True(Desenhou("letrasLogo"));
		Assert.Null(GameObject.Find("CarroSpawner"));
		// 3 s in, cena1 has not loaded; by 4.05 s it has, and the splash objects are gone.
		Comandos.Executar("wait 1.05");
		Assert.NotNull(GameObject.Find("CarroSpawner"));
		Assert.Null(GameObject.Find("Logotipo"));
	}

	[Fact]
	public void Title_shows_until_a_run_starts_then_rises_away_while_the_road_already_scrolls() {
		Engine.Run(4.1f);
		Transform linha = Objecto("Linha").transform;
		// 300 frames, 5 s, record the scene line's depth while no run has begun, to show that it
		// scrolls.
		float[] zs = Enumerable.Range(0, 300).Select(_ => { Engine.Frame(); return linha.position.z; }).ToArray();
		Assert.True(zs.Min() > -13.3f && zs.Max() > 15.5f);
		Assert.True(Desenhou("Touch to Rock"));

		Engine.Key("s");
		Engine.Run(0.2f);
		Assert.False(Desenhou("Touch to Rock"));
		Assert.True(Objecto("Titulo").transform.position.y > 3);
		Engine.Run(1f);
		Assert.Null(Objecto("Titulo"));
	}

	[Fact]
	public void A_click_starts_one_run_for_both_cars() {
		Engine.Run(4.1f);
		Pontuacao.pontos = 9;
		// A click anywhere starts the run, here at (640, 600).
		Engine.Click(640, 600);
		Engine.Frame();
		Assert.True(Spawner.startGame);
		// Starting sets the speed to 0.3, although the scene built it at 0.2, and the nine points
		// set just before are cleared.
		Assert.Equal(0.3f, Spawner.velocidade);
		Assert.Equal(0, Pontuacao.pontos);
		Assert.True(Objecto("CarEsq").activeSelf && Objecto("CarDir").activeSelf);
		Engine.Run(0.55f);
		Assert.Equal(2, Contar("Linha(Clone)"));
	}

	[Fact]
	public void Pairs_of_cars_and_lines_come_toward_the_player_and_leave_at_the_Cleaner() {
		Comecar(DoisPares);
		Engine.Run(0.55f);
		Assert.Equal(2, Contar("Linha(Clone)"));
		Engine.Run(0.5f);
		Assert.Equal(4, Contar("Linha(Clone)"));
		Engine.Run(0.55f);
		Transform arvore = Objecto("Arvore").transform;
		Assert.True(arvore.position.z > 10);
		Assert.Contains(arvore.position.x, arvore.GetComponent<StreetMoves>().posX);

		// Around 2.6 s into the run no cars exist; by 2.8 s one pair has arrived.
		Engine.Run(1.3f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Carros"));
		Engine.Run(0.2f);
		GameObject[] par = GameObject.FindGameObjectsWithTag("Carros");
		Assert.Equal(2, par.Length);
		// The first car is in one of the left car's lanes (1.5 or 4.1) and the second in one of
		// the right car's lanes (6.5 or 9).
		Assert.Contains(par[0].transform.position.x, new[] { 1.5f, 4.1f });
		Assert.Contains(par[1].transform.position.x, new[] { 6.5f, 9f });
		float z = par[0].transform.position.z;
		Engine.Frame();
		// Cars move toward -z, the players' side.
		Assert.True(par[0].transform.position.z < z);
		Engine.Run(1f);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Carros").Length);
		Engine.Run(1.2f);
		// About 2.2 s later, both cars of the first pair have been removed.
		Assert.DoesNotContain(par[0], Engine.objects);
		Assert.DoesNotContain(par[1], Engine.objects);
	}

	[Fact]
	public void Q_and_e_and_a_touch_switch_lanes_with_the_bubble_sound_while_the_cars_bob() {
		Comecar(DoisPares);
		Transform esq = Objecto("CarEsq").transform, dir = Objecto("CarDir").transform;
		Engine.Key("q");
		float[] ys = Enumerable.Range(0, 30).Select(_ => { Engine.Frame(); return esq.position.y; }).ToArray();
		// Over 30 frames the left car's height stays within -2.84 ± 0.07 yet varies by more than
		// 0.1.
		Assert.True(ys.Min() >= -2.91f && ys.Max() <= -2.77f && ys.Max() - ys.Min() > 0.1f);
		// q moved the left car from 1.5 to 4.1, and e then moves the right car from 6.5 to 9; each
		// move plays one bubble sound.
		Assert.Equal(4.1f, esq.position.x, 2);
		Assert.Equal(6.5f, dir.position.x, 2);
		Engine.Key("e");
		Engine.Run(0.5f);
		Assert.Equal(9f, dir.position.x, 2);
		Assert.Equal(2, Vezes("[sound] bubble1"));

		Engine.Run(1.1f);
		// A right-half touch after 2 s moves the right car back from 9 to 6.5.
		Engine.Touch(1000, 360);
		Engine.Run(0.5f);
		Assert.Equal(6.5f, dir.position.x, 2);
		Assert.Equal(3, Vezes("[sound] bubble1"));
	}

	[Fact]
	public void Passing_cars_score_with_a_sound_and_the_HUD_shows_the_tutorial_for_5_s() {
		Comecar(DoisPares);
		Engine.Run(1f);
		Assert.True(Desenhou("Score: 0") && Desenhou("pausa") && Desenhou("tutorial"));
		Engine.Run(4.2f);
		// 5.2 s into the run, two points with two point sounds, and the tutorial has gone after
		// its 5 s.
		Assert.True(Desenhou("Score: 2"));
		Assert.Equal(2, Vezes("[sound] ponto"));
		Assert.False(Desenhou("tutorial"));
	}

	[Fact]
	public void Speed_rises_each_frame_by_the_first_step() {
		Comecar(DoisPares);
		Engine.Run(1f);
		Assert.Equal(0.00005f, Spawner.dificuldadeActual);
		// 60 frames at the first step of 0.00005 take the speed from 0.3 to 0.303.
		Assert.Equal(0.3f + 60 * 0.00005f, Spawner.velocidade, 5);
	}

	[Fact]
	public void A_car_in_a_players_lane_ends_the_run() {
		Comecar(ChoqueComAnuncio);
		Engine.Run(4.5f);
		Assert.Contains("[sound] explosao", Impresso);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Carros"));
		Assert.True(Spawner.endGame);
		Assert.Equal(0, Spawner.velocidade);
		Assert.False(Objecto("CarroSpawner").activeSelf);
		Assert.False(Objecto("CarEsq").activeSelf || Objecto("CarDir").activeSelf);
		int linhas = Contar("Linha(Clone)");
		Engine.Run(1f);
		// Once the run has ended, no new line clones appear.
		Assert.Equal(linhas, Contar("Linha(Clone)"));
	}

	[Fact]
	public void The_board_keeps_the_best_across_a_restart_and_a_worse_run_and_Retry_starts_again() {
		Comecar(ChoqueSemAnuncio);
		Pontuacao.pontos = 7;
		Engine.Run(4.5f);
		Assert.True(Desenhou("tabela") && Desenhou("Score") && Desenhou("Best"));
		// 7 is drawn twice, once as the score and once as the best.
		Assert.Equal(2, GUI.drawn.Count(d => d.What == "7"));

		// Restarting without deleting PlayerPrefs keeps the saved best of 7 through a worse run of
		// 3.
		Cenas.Iniciar();
		Comecar(ChoqueSemAnuncio);
		Pontuacao.pontos = 3;
		Engine.Run(4.5f);
		Assert.True(Desenhou("3") && Desenhou("7"));
		Assert.Equal(7, PlayerPrefs.GetInt("SaveHighScore"));

		Carregar("Retry");
		Assert.True(Spawner.startGame && Objecto("CarroSpawner").activeSelf);
		Assert.True(Objecto("CarEsq").activeSelf && Objecto("CarDir").activeSelf);
		Assert.Equal(0, Pontuacao.pontos);
		Engine.Run(3.1f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Carros").Length);
	}

	[Fact]
	public void Pause_holds_the_run_resume_restores_it_and_quit_leaves() {
		Comecar(DoisPares);
		Engine.Run(1f);
		float velocidade = Spawner.velocidade, passo = Spawner.dificuldadeActual;
		Carregar("pausa");
		Vector3 sol = Objecto("Sol").transform.position;
		Engine.Key("q");
		// While paused, q moves nothing, no cars come and the sun stays put.
		Engine.Run(3f);
		Assert.Equal(0, Spawner.velocidade);
		Assert.Equal(0, Spawner.dificuldadeActual);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Carros"));
		Assert.Equal(1.5f, Objecto("CarEsq").transform.position.x, 2);
		Assert.DoesNotContain("bubble1", Impresso);
		Assert.Equal(sol, Objecto("Sol").transform.position);

		Carregar("continuar");
		// Resuming restores the speed plus one frame's step.
		Assert.Equal(velocidade + passo, Spawner.velocidade);
		Assert.Equal(passo, Spawner.dificuldadeActual);
		Engine.Run(2.1f);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Carros"));

		Carregar("pausa");
		// The quit button sets Engine.quit, which ends the program's input loop.
		Carregar("sair");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Every_35_s_the_sky_turns_between_day_and_night_and_the_sun_sinks_and_returns() {
		Engine.Run(4.1f);
		SunMoon ceu = Objecto("Fundo").GetComponent<SunMoon>(), sol = Objecto("Sol").GetComponent<SunMoon>();
		Material fundo = ceu.GetComponent<Renderer>().material, disco = sol.GetComponent<Renderer>().material;
		// About 32 s into cena1 the sky is still day colour and the sun is below y -25.
		Engine.Run(32f);
		Assert.Equal(ceu.corDia, fundo.color);
		Assert.True(sol.transform.position.y < -25);
		// At about 36 s the sky is between the two colours, the disc is white and it is above y
		// 20.
		Engine.Run(4f);
		Assert.NotEqual(ceu.corDia.ToString(), fundo.color.ToString());
		Assert.NotEqual(ceu.corNoite.ToString(), fundo.color.ToString());
		Assert.Equal(Color.white, disco.color);
		Assert.True(sol.transform.position.y > 20);
		Engine.Run(2f);
		// By about 38 s the sky is night colour; it is day again about 34.5 s later.
		Assert.Equal(ceu.corNoite.ToString(), fundo.color.ToString());
		Engine.Run(31f);
		Assert.Equal(sol.corSol, disco.color);
		Engine.Run(3.5f);
		Assert.Equal(ceu.corDia.ToString(), fundo.color.ToString());
	}

	[Fact]
	public void The_ads_service_starts_on_waking_and_an_ad_shows_after_a_run_that_draws_30_or_less() {
		Comecar(ChoqueComAnuncio);
		// The initialisation line is printed twice by the start.
		Assert.Equal(2, Vezes("[ads] initialised YOUR_GAME_ID"));
		Engine.Run(4.5f);
		Assert.Contains("[ads] showing an ad", Impresso);
	}
}
