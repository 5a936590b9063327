using System;
using System.Globalization;
using UnityEngine;

// The start: builds the splash scene, then plays frames from the commands read on standard input.
Cenas.Iniciar();
string linha;
while (!Engine.quit && (linha = Console.ReadLine()) != null) {
	Comandos.Executar(linha);
}

public static class Comandos {

	/// <summary>Runs one command; coordinates are screen pixels from the top-left.</summary>
	public static void Executar(string linha) {
		string[] p = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (p.Length > 0 ? p[0] : "") {
			case "wait": Engine.Run(Numero(p[1])); break;
			case "key": Engine.Key(p[1]); break;
			case "click": Engine.Click(Numero(p[1]), Numero(p[2])); break;
			case "touch": Engine.Touch(Numero(p[1]), Numero(p[2])); break;
			case "show":
				GUI.drawn.ForEach(Console.WriteLine);
				foreach (GameObject g in Engine.objects.FindAll(g => g.activeSelf)) {
					Renderer r = g.GetComponent<Renderer>();
					Console.WriteLine(g.name + " " + g.transform.position + (r != null ? " " + r.material.color : ""));
				}
				break;
			case "": break;
			default: Console.WriteLine("unknown command: " + linha); break;
		}
	}

	static float Numero(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
