using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : Frame
{
	static BackgroundLoading Preload (LoadingScreen screen)
	{
		BackgroundLoading b = StageScene.Add<BackgroundLoading> ("BackgroundLoading", screen.transform);
		b.IsMainGame = true;
		b.LoadingScreenScript = screen;
		screen.BackgroundLoadingScript = b;
		return b;
	}

	[Fact]
	public void BackgroundPreloadHoldsTheCutsceneUntilReadyThenFadesTheLoadingScreenOut ()
	{
		SceneManager.Register ("InterludeFriends", () => StageScene.Obj ("Friends"));
		PlayerPrefs.SetInt ("Stage", 2);
		LoadingScreen screen = StageScene.LoadingScreen (true);
		screen.LoadPhase = 3;
		BackgroundLoading b = Preload (screen);
		Engine.Run (1f);
		Assert.Null (GameObject.Find ("Friends"));
		Assert.Equal (3, screen.LoadPhase);
		b.LoadSceneWhenReady ();
		Engine.Run (0.1f);
		Assert.NotNull (GameObject.Find ("Friends"));
		Assert.Equal (4, screen.LoadPhase);
		Engine.Run (1f);
		Assert.True (b == null && screen == null);
	}

	[Fact]
	public void BackgroundPreloadPicksTheSceneByStageAndCancelUnloadsIt ()
	{
		SceneManager.Register ("MimiWaicluseTogether", () => StageScene.Obj ("Mimi"));
		PlayerPrefs.SetInt ("Stage", 5);
		LoadingScreen screen = StageScene.LoadingScreen (true);
		screen.LoadPhase = 3;
		BackgroundLoading b = Preload (screen);
		Engine.Run (0.5f);
		Assert.Equal ("MimiWaicluseTogether", b.SceneNameToLoad);
		b.CancelLoadScene ();
		Engine.Run (1f);
		Assert.True (b == null);
		Assert.Null (GameObject.Find ("Mimi"));
		Assert.Empty (SceneManager.Loaded);
	}
}
