using UnityEngine;
using Xunit;

public class StageTests : Frame
{
	[Fact]
	public void HeldFireShootsDownAnEnemyThatComesOnScreen ()
	{
		Transform camera = StageScene.Camera ();
		GameMaster master = StageScene.GameMaster (camera);
		PlayerScript player = StageScene.Player (master, camera);
		GameObject enemy = Object.Instantiate (StageScene.Enemy (master, camera, player.ExplosionObj), new Vector3 (15f, 0f, 0f), Quaternion.identity);
		Input.Press ("Fire");
		Engine.Run (0.5f);
		Assert.Equal (0, master.NumberOfEnemies);
		Engine.Run (2f);
		Assert.True (enemy == null);
		Assert.Equal (1, master.NumberOfEnemies);
		Assert.Equal (1, master.NumberOfEnemiesKilled);
		Assert.Equal ("SCORE: 6", master.ScoreDisplay.text);
	}
}
