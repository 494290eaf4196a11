/*
 * Parses one text command, drives Host with it and prints a line about the result. Run returns
 * false to end Program's read loop, either on quit or once Host.quitRequested is set. Click and
 * Show walk the hierarchy under every root.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// One command a line (see README); each prints a short result.
	public static class Commands
	{
		/// <summary>
		/// Invariant culture, so "0.5" parses the same under any locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static bool Run(string line)
		{
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return true;
			try
			{
				switch (a[0])
				{
					case "frames":
						Host.Frames(int.Parse(a[1]));
						Console.WriteLine("frame " + Time.frameCount + ", scene " + Application.loadedLevelName);
						break;
					case "down": Host.KeyDown(Enum.Parse<KeyCode>(a[1])); Console.WriteLine(a[1] + " down"); break;
					case "up": Host.KeyUp(Enum.Parse<KeyCode>(a[1])); Console.WriteLine(a[1] + " up"); break;
					case "mouse":
						if (a[1] == "down") Host.MouseDown(F(a[2]), F(a[3])); else Host.MouseUp(F(a[2]), F(a[3]));
						Console.WriteLine("mouse " + a[1] + " at " + a[2] + " " + a[3]);
						break;
					case "touch":
						// Arguments are phase, finger id, x, y, as in "touch began 0 100 200"; the
						// phase matches case-insensitively.
						Host.Touch(int.Parse(a[2]), Enum.Parse<TouchPhase>(a[1], true), F(a[3]), F(a[4]));
						Console.WriteLine("touch " + a[2] + " " + a[1] + " at " + a[3] + " " + a[4]);
						break;
					case "tilt": Host.Tilt(F(a[1])); Console.WriteLine("tilt " + a[1]); break;
					// Every word between the command and the last one forms the name: "click Play
					// Button OnClick" sends OnClick to "Play Button". A bare "click" gives a
					// negative count, and its ArgumentOutOfRangeException is an ArgumentException,
					// so it is caught.
					case "click": Click(string.Join(" ", a, 1, a.Length - 2), a[a.Length - 1]); break;
					case "scene": Host.LoadScene(a[1]); Console.WriteLine("scene " + Application.loadedLevelName); break;
					// ToList takes the roots once before printing starts.
					case "show": foreach (GameObject go in Host.Roots().ToList()) Show(go, 0); break;
					case "quit": return false;
					default: Console.WriteLine("unknown command: " + line); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
			return !Host.quitRequested;
		}

		/// <summary>
		/// Yields depth first, each object before its children.
		/// </summary>
		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject d in Tree(child.gameObject)) yield return d;
		}

		// NAME#N picks the Nth active object so named.
		static void Click(string name, string method)
		{
			// Only a '#' after the first character splits the name. "Rocket#2" gives n = 2 and
			// name "Rocket", and Skip(1) then takes the second match in Tree's order.
			int hash = name.LastIndexOf('#'), n = 1;
			if (hash > 0) { n = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
			GameObject go = Host.Roots().ToList().SelectMany(Tree).Where(g => g.activeInHierarchy && g.name == name).Skip(n - 1).FirstOrDefault();
			if (go == null) { Console.WriteLine("no active object " + name + (n > 1 ? " #" + n : "")); return; }
			go.SendMessage(method);
			Console.WriteLine("clicked " + name + " " + method);
		}

		static void Show(GameObject go, int depth)
		{
			// An inactive object hides its whole subtree.
			if (!go.activeSelf) return;
			Vector3 p = go.transform.position;
			string line = new string(' ', depth * 2) + go.name + string.Format(" ({0:0.##}, {1:0.##})", p.x, p.y);
			float z = go.transform.eulerAngles.z;
			// eulerAngles lies in 0 to 360, so a small negative turn prints near 360.
			if (Mathf.Abs(z) > 0.05f) line += string.Format(" z={0:0.#}", z);
			Text text = go.GetComponent<Text>();
			if (text != null) line += " \"" + text.text + "\"";
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			Graphic graphic = go.GetComponent<Graphic>();
			// Alpha comes from the SpriteRenderer, else any Graphic, else 1, and is printed only
			// below 1.
			float alpha = sprite != null ? sprite.color.a : graphic != null ? graphic.color.a : 1;
			if (alpha < 1) line += string.Format(" alpha={0:0.##}", alpha);
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (particles != null && particles.isPlaying) line += " playing";
			Console.WriteLine(line);
			foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
		}
	}
}
