/*
 * Steps a cutscene forward through phases 0 to 3 by watching other objects. When dialogue A is
 * disabled, the live-action segment starts and Waicluse A gives way to B. When PhaseC becomes
 * active, B is hidden. Fourteen seconds later, dialogue B is enabled and the phase C animation is
 * frozen, and phase 3 is final.
 */
using UnityEngine;

public class DimensionalShiftCutsceneManager : MonoBehaviour {
    public int Phase;
    public NewDialogueKeyframe DialogueScriptA;
    public NewDialogueKeyframe DialogueScriptB;
    public GameObject LiveActionSegment;
    public GameObject PhaseC;
    public Camera PhaseACamera;
    public Animator PhaseCAnimation;
    public Renderer WaicluseFace;
    public Renderer WaicluseGlitchFace;
    public GameObject WaicluseA;
    public GameObject WaicluseB;
    public float Timer;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        switch (Phase)
        {
            case 0:
                // This triggers on dialogue A being disabled for any reason, not only at its end.
                if (DialogueScriptA.enabled == false)
                {
                    LiveActionSegment.SetActive(true);
                    PhaseACamera.clearFlags = CameraClearFlags.SolidColor;
                    WaicluseA.SetActive(false);
                    WaicluseB.SetActive(true);
                    Phase = 1;
                }
                break;

            case 1:
                if (PhaseC.activeSelf == true)
                {
                    WaicluseB.SetActive(false);
                    Phase = 2;
                }
                break;

            case 2:
                // Timer only counts during phase 2, so the 14 s run from the frame PhaseC was
                // first seen active.
                Timer += Time.deltaTime;
                if (Timer >= 14f)
                {
                    DialogueScriptB.enabled = true;
                    PhaseCAnimation.speed = 0f;
                    Phase = 3;
                }
                break;
            case 3:
                // Do nothing
                break;
        }
	}
}
