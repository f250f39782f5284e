/*
 * Cycles through world objects so that exactly one is active at a time.
 */
using UnityEngine;

public class MimiWaicluseWorldSwap : MonoBehaviour
{
    public GameObject[] WorldsToSwap;
    public int CurrentWorld;

    public Animator thisAnimator;

    public bool SkipFirstWorld;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void NextWorldStart()
    {
    }

    /// <summary>
    /// Moves to the next index and wraps past the end. With SkipFirstWorld it wraps to 1 instead of
    /// 0, so entry 0 is shown only before the first wrap. For example, with three worlds and index
    /// 2 it goes to 3, then wraps to 1.
    /// </summary>
    void SwapWorld()
    {
        CurrentWorld++;
        if (CurrentWorld >= WorldsToSwap.Length)
        {
            if (!SkipFirstWorld)
            {
                CurrentWorld = 0;
            }
            else
            {
                CurrentWorld = 1;
            }
            
        }
        for (int i = 0; i < WorldsToSwap.Length; i++)
        {
            if (i == CurrentWorld)
            {
                WorldsToSwap[i].SetActive(true);
            }
            else
            {
                WorldsToSwap[i].SetActive(false);
            }
        }
    }

    void StopSwap()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
