using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh as the program does, and watches what it prints.</summary>
public abstract class Partida : IDisposable {

	// Seeds drawn right after the start: the first two pairs of cars pass, or the first one hits
	// the left car with the ad's draw at 30 or less, or above it.
	protected const int DoisPares = 17, ChoqueComAnuncio = 0, ChoqueSemAnuncio = 5;

	readonly StringWriter saida = new StringWriter();
	readonly TextWriter consola = Console.Out;

	protected Partida() {
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(saida);
		Cenas.Iniciar();
	}

	public void Dispose() {
		Console.SetOut(consola);
	}

	protected string Impresso { get { return saida.ToString(); } }

	protected int Vezes(string linha) {
		return Impresso.Split(Environment.NewLine).Count(l => l == linha);
	}

	protected static GameObject Objecto(string nome) {
		return Engine.objects.Find(g => g.name == nome);
	}

	protected static CarSpawner Spawner { get { return Objecto("CarroSpawner").GetComponent<CarSpawner>(); } }

	protected static Score Pontuacao { get { return Objecto("Score").GetComponent<Score>(); } }

	protected static bool Desenhou(string what) {
		return GUI.drawn.Exists(d => d.What == what);
	}

	/// <summary>Clicks the middle of what the last frame drew.</summary>
	protected static void Carregar(string what) {
		Rect r = GUI.drawn.Find(d => d.What == what).Rect;
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
	}

	/// <summary>Leaves the splash, presses s, and seeds what the run draws.</summary>
	protected static void Comecar(int semente) {
		Engine.Run(4.1f);
		Engine.Key("s");
		UnityEngine.Random.InitState(semente);
		Engine.Frame();
	}
}
