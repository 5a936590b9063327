/*
 * Pins rules that other behaviour rests on. The speed step drops at 100 and 200 points, is zero
 * while paused and starts over after Retry. Touches steer only after 2 s, never near the top of
 * the left half, and only their own half's car. The HUD font sizes follow the screen, the scene's
 * own lane line is removed, and a seed whose draw is above 30 shows no ad.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class Regras : Partida {

	[Fact]
	public void The_difficulty_step_shrinks_at_100_and_again_at_200_points_in_every_run_and_holds_while_paused() {
		Comecar(ChoqueSemAnuncio);
		Pontuacao.pontos = 100;
		Engine.Frame();
		Assert.Equal(0.000025f, Spawner.dificuldadeActual);
		Pontuacao.pontos = 200;
		Engine.Frame();
		Assert.Equal(0.00001f, Spawner.dificuldadeActual);
		float velocidade = Spawner.velocidade;
		Engine.Frame();
		// One frame adds the current step to the speed, here 0.00001 at 200 points.
		Assert.Equal(velocidade + 0.00001f, Spawner.velocidade);

		Carregar("pausa");
		Engine.Run(1f);
		Assert.Equal(0, Spawner.velocidade);
		Assert.Equal(0, Spawner.dificuldadeActual);
		Carregar("continuar");
		// 4.5 s lets this seed's crash end the run, so the board with Retry is drawn.
		Engine.Run(4.5f);
		Carregar("Retry");
		Pontuacao.pontos = 100;
		Engine.Frame();
		// Reaching 100 points again gives the same step, so the thresholds count within each run.
		Assert.Equal(0.000025f, Spawner.dificuldadeActual);
	}

	[Fact]
	public void Touches_steer_only_after_2_s_and_off_the_top_of_the_left_half_and_only_their_halfs_car() {
		Comecar(DoisPares);
		Transform esq = Objecto("CarEsq").transform, dir = Objecto("CarDir").transform;
		Engine.Run(1f);
		// About 1 s into the run, this right-half touch changes no lane.
		Engine.Touch(1000, 600);
		Engine.Run(1.1f);
		Engine.Touch(200, 50);
		Engine.Run(0.5f);
		Assert.Equal(1.5f, esq.position.x, 2);
		Assert.Equal(6.5f, dir.position.x, 2);
		// This touch is 600 px down in the left half, so only the left car moves, from 1.5 to 4.1,
		// with one bubble sound.
		Engine.Touch(200, 600);
		Engine.Run(0.5f);
		Assert.Equal(4.1f, esq.position.x, 2);
		Assert.Equal(6.5f, dir.position.x, 2);
		Assert.Equal(1, Vezes("[sound] bubble1"));
	}

	[Theory]
	[InlineData(1280, 720, 35, 35)]
	[InlineData(800, 480, 25, 20)]
	[InlineData(1280, 480, 20, 20)]
	public void The_HUD_font_size_follows_the_screen(int largura, int altura, int fonte, int fonteTitulo) {
		Screen.width = largura;
		Screen.height = altura;
		// 4.1 s passes the splash, so the Score exists and has set its styles.
		Engine.Run(4.1f);
		Assert.Equal(fonte, Pontuacao.style.fontSize);
		Assert.Equal(fonteTitulo, Pontuacao.style3.fontSize);
	}

	[Fact]
	public void Once_a_run_has_begun_lane_lines_are_removed_at_the_Cleaner() {
		Comecar(DoisPares);
		Engine.Run(2.5f);
		Assert.Null(Objecto("Linha"));
	}

	[Fact]
	public void No_ad_shows_after_a_run_that_draws_above_30() {
		Comecar(ChoqueSemAnuncio);
		Engine.Run(4.5f);
		Assert.True(Spawner.endGame);
		Assert.DoesNotContain("[ads] showing", Impresso);
	}
}
