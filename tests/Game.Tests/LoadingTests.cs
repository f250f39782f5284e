/*
 * Drives BackgroundLoading, which preloads a main-game scene under a LoadingScreen, to its two
 * endings: committing with LoadSceneWhenReady or aborting with CancelLoadScene. Each registered
 * scene only creates a marker object named after it, so finding that object shows whether the
 * scene has loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : Frame
{
	/// <summary>A loading screen waiting in its third phase, with a main-game preload under it.</summary>
	static BackgroundLoading Preload (string scene, int stage)
	{
		SceneManager.Register (scene, () => StageScene.Obj (scene + "Object"));
		PlayerPrefs.SetInt ("Stage", stage);
		LoadingScreen screen = StageScene.LoadingScreen (true);
		// Phase 3 is where the screen is expected to wait: the first test checks it stays at 3
		// until the preload is released, then moves to 4.
		screen.LoadPhase = 3;
		BackgroundLoading b = StageScene.Add<BackgroundLoading> ("BackgroundLoading", screen.transform);
		b.IsMainGame = true;
		b.LoadingScreenScript = screen;
		screen.BackgroundLoadingScript = b;
		return b;
	}

	[Fact]
	public void BackgroundPreloadHoldsTheCutsceneUntilReadyThenFadesTheLoadingScreenOut ()
	{
		BackgroundLoading b = Preload ("InterludeFriends", 2);
		LoadingScreen screen = b.LoadingScreenScript;
		Engine.Run (1f);
		Assert.Null (GameObject.Find ("InterludeFriendsObject"));
		Assert.Equal (3, screen.LoadPhase);
		b.LoadSceneWhenReady ();
		Engine.Run (0.1f);
		Assert.NotNull (GameObject.Find ("InterludeFriendsObject"));
		Assert.Equal (4, screen.LoadPhase);
		Engine.Run (1f);
		Assert.True (b == null && screen == null);
	}

	[Fact]
	public void BackgroundPreloadPicksTheSceneByStageAndCancelUnloadsIt ()
	{
		BackgroundLoading b = Preload ("MimiWaicluseTogether", 5);
		Engine.Run (0.5f);
		Assert.Equal ("MimiWaicluseTogether", b.SceneNameToLoad);
		b.CancelLoadScene ();
		Engine.Run (1f);
		Assert.True (b == null);
		Assert.Null (GameObject.Find ("MimiWaicluseTogetherObject"));
		Assert.Empty (SceneManager.Loaded);
	}
}
