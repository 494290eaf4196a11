/*
 * Stores a static Game reference; once it is non-null, later assignments are ignored.
 */
using UnityEngine;

public class Background {
	static Game _gameSingletone;
	public static int id = 0;
	
	public static Game gameSingletone {
		set {
			if (_gameSingletone == null) {
				_gameSingletone = value;
			}
		}
		get {
			return _gameSingletone;
		}
	}
	public static void ShowId () {
	}
}
