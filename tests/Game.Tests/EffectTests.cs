/*
 * Sets up several small visual scripts in one scene, runs the engine, and checks the transform,
 * material or active state each one should leave behind. The second test does the same for the
 * vignette slide and for the keys that pick trailer texts.
 */
using UnityEngine;
using Xunit;

public class EffectTests : Frame
{
	[Fact]
	public void SceneEffectsSpinAimShakeSwapAndFollow ()
	{
		Spinner spinner = StageScene.Add<Spinner> ("Spinner");
		spinner.AddRotation = new Vector3 (0f, 0f, 90f);
		// The target sits at z 10 straight ahead of the looker, so the looker's forward must
		// become +z; the tracking camera at x 10 on the same z must face -x.
		Transform target = At ("Target", 0f, 0f, 10f);
		LookAt look = StageScene.Add<LookAt> ("Looker");
		look.thisObj = look.transform;
		look.playerObj = target;
		LateUpdateCameraTrackObject track = StageScene.Add<LateUpdateCameraTrackObject> ("Tracker");
		track.camTrans = At ("TrackCam", 10f, 0f, 10f);
		track.targetTrans = target;
		LateUpdateJitter jitter = StageScene.Add<LateUpdateJitter> ("Jitter");
		jitter.JitterIntensity = new Vector3 (0.5f, 0.5f, 0f);
		TextureSwapAnimatorNew swap = StageScene.Add<TextureSwapAnimatorNew> ("Swap");
		swap.frames = new Texture2D[] { new Texture2D { name = "F0" }, new Texture2D { name = "F1" }, new Texture2D { name = "F2" } };
		// At 0.1 s per texture frame, waiting another 0.12 s must cross at least one frame change.
		swap.frameSpeed = 0.1f;
		swap.ThisMaterial = new Material ();
		swap.thisRenderer = swap.gameObject.AddComponent<MeshRenderer> ();
		DesolatedCityVideoLockOn lockOn = StageScene.Add<DesolatedCityVideoLockOn> ("Video");
		lockOn.thisTrans = lockOn.transform;
		lockOn.targetTrans = At ("VideoTarget", 5f, 5f);
		lockOn.targetTrans.eulerAngles = new Vector3 (0f, 0f, 30f);
		Animator frozen = StageScene.Add<Animator> ("Frozen");
		frozen.gameObject.AddComponent<DontPlayAnimationAtStart> ();
		ThisScriptIsForAJoke joke = StageScene.Add<ThisScriptIsForAJoke> ("Joke");
		joke.PlayerObject = StageScene.Obj ("JokePlayer");
		joke.PlayerObject.transform.position = new Vector3 (3f, 3f, 3f);
		Engine.Run (1f);
		Assert.InRange (spinner.transform.eulerAngles.z, 89f, 91f);
		Assert.True (Vector3.Distance (look.transform.forward, Vector3.forward) < 0.001f);
		Assert.True (Vector3.Distance (track.camTrans.forward, Vector3.left) < 0.001f);
		// Jitter must leave the object off its origin but within the 0.5 intensity on x, and a
		// bare Update call is expected to return it to zero.
		Assert.True (jitter.transform.position != Vector3.zero);
		Assert.InRange (jitter.transform.position.x, -0.5f, 0.5f);
		Assert.Equal (swap.ThisMaterial.mainTexture, swap.thisRenderer.material.mainTexture);
		string first = swap.ThisMaterial.mainTexture.name;
		Engine.Run (0.12f);
		Assert.NotEqual (first, swap.ThisMaterial.mainTexture.name);
		Assert.Equal (new Vector3 (5f, 5f, 0f), lockOn.transform.position);
		// Lock-on parents itself to the target, so later target moves carry it along and it keeps
		// the target's 30 degree roll.
		Assert.Same (lockOn.targetTrans, lockOn.transform.parent);
		lockOn.targetTrans.position = new Vector3 (8f, 5f, 0f);
		Assert.Equal (new Vector3 (8f, 5f, 0f), lockOn.transform.position);
		Assert.InRange (lockOn.transform.eulerAngles.z, 29.9f, 30.1f);
		Assert.Equal (0f, frozen.speed);
		Assert.Equal (Vector3.zero, joke.PlayerObject.transform.position);
		jitter.SendMessage ("Update");
		Assert.Equal (Vector3.zero, jitter.transform.position);
	}

	[Fact]
	public void VignetteSlidesInAndHidesWhenOutAndTrailerTextsFollowKeys ()
	{
		VignetteScript vignette = StageScene.Add<VignetteScript> ("Vignette");
		vignette.VignetteQuad = StageScene.Obj ("Quad", null, "Untagged", false).transform;
		// Starting from z 3.48, enabling must slide the quad out to about 6.5 within 2 s; after
		// disabling, it stays active for at least 0.5 s and is hidden by 2.5 s.
		vignette.VignetteQuad.localPosition = new Vector3 (0f, 0f, 3.48f);
		vignette.SendMessage ("EnableVignette");
		Assert.True (vignette.VignetteQuad.gameObject.activeSelf);
		Engine.Run (2f);
		Assert.InRange (vignette.VignetteQuad.localPosition.z, 6.4f, 6.55f);
		vignette.SendMessage ("DisableVignette");
		Engine.Run (0.5f);
		Assert.True (vignette.VignetteQuad.gameObject.activeSelf);
		Engine.Run (2f);
		Assert.False (vignette.VignetteQuad.gameObject.activeSelf);

		TrailerTextScript trailer = StageScene.Add<TrailerTextScript> ("Trailer");
		trailer.TrailerTexts = new GameObject[6];
		for (int i = 0; i < 6; i++) trailer.TrailerTexts[i] = StageScene.Obj ("Text" + i);
		// Keys are one-based: "3" shows only TrailerTexts[2], and "6" switches to TrailerTexts[5].
		Tap ("3");
		for (int i = 0; i < 6; i++) Assert.Equal (i == 2, trailer.TrailerTexts[i].activeSelf);
		Tap ("6");
		Assert.True (trailer.TrailerTexts[5].activeSelf && !trailer.TrailerTexts[2].activeSelf);
	}
}
