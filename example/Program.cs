using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The program's start. Unity would load a stage's scene and run its scripts; here the engine is a
/// stand-in (stubs/UnityEngine), so this does the host's part and no more: it makes the stage's
/// objects, holds Fire, pushes the stick up and down now and then, runs 20 s of frames at 60 a
/// second and prints the HUD's score line and the kill count, as the scripts compute them, each
/// second.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		SceneManager.Register ("TitleScreen", () => { });
		Transform camera = StageScene.Camera ();
		GameMaster master = StageScene.GameMaster (camera);
		PlayerScript player = StageScene.Player (master, camera);
		EnemyGenerator generator = StageScene.Add<EnemyGenerator> ("EnemyGenerator");
		generator.EnemyToSpawn = StageScene.Enemy (master, camera, player.ExplosionObj);
		generator.EnemySpawnSpots = new GameObject[] { StageScene.Obj ("SpawnLow", camera), StageScene.Obj ("SpawnHigh", camera) };
		generator.EnemySpawnSpots[0].transform.localPosition = new Vector3 (14f, 0f, 10f);
		generator.EnemySpawnSpots[1].transform.localPosition = new Vector3 (14f, 1f, 10f);

		Input.Press ("Fire");
		for (int second = 1; second <= 20; second++)
		{
			Input.SetAxis ("Vertical", second % 4 == 1 ? 1f : second % 4 == 3 ? -1f : 0f);
			Engine.Run (0.15f);
			Input.SetAxis ("Vertical", 0f);
			Engine.Run (0.85f);
			Console.WriteLine (second.ToString ("00") + " s  " + master.ScoreDisplay.text + "  kills: " + master.NumberOfEnemiesKilled + " of " + master.NumberOfEnemies);
		}
	}
}
