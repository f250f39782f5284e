/*
 * Shows timed subtitles. FixedUpdate logs a separator and the first line once, then advances
 * CurrentLine after each line's Time seconds, logging each new line. After the last line it clears
 * the text and destroys the object. Update copies the current line to the display and blanks it
 * past the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubtitleScript : MonoBehaviour
{
	public float Timer;
	public int CurrentLine;
	
	public Text SubtitleDisplay;
	
	public DialogueLog DialogueLogScript;
	private bool InitialLine;
	
	/// <summary>
	/// One subtitle entry: its text and how many seconds it stays before the next one.
	/// </summary>
	[System.Serializable]
	public class SubtitleLine
	{
		public string Line;
		public float Time;
	}
	public SubtitleLine[] SubtitleLines;

	void Start ()
	{
		
	}

	void Update ()
	{
		// Guards against reading past the last line. FixedUpdate indexes SubtitleLines without a
		// check, so the array needs at least one entry.
		if(CurrentLine >= SubtitleLines.Length)
		{
			SubtitleDisplay.text = string.Empty;
		}
		else
		{
			SubtitleDisplay.text = SubtitleLines[CurrentLine].Line;
		}
	}
	
	void FixedUpdate ()
	{
		if(!InitialLine)
		{
			DialogueLogScript.AddLine ("-------------------------------");
			DialogueLogScript.AddLine ("\"" + SubtitleLines[CurrentLine].Line + "\"");
			InitialLine = true;
		}
		
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so line timing follows
		// physics steps.
		Timer += Time.deltaTime;
		
		if(Timer >= SubtitleLines[CurrentLine].Time)
		{
			CurrentLine ++;
			Timer = 0f;
			
			if(CurrentLine >= SubtitleLines.Length)
			{
				SubtitleDisplay.text = string.Empty;
				Destroy (this.gameObject);
				// Disabling the component stops further FixedUpdate calls before the destroy takes
				// effect.
				enabled = false;
			}
			else
			{
				DialogueLogScript.AddLine ("\"" + SubtitleLines[CurrentLine].Line + "\"");
			}
		}
	}
}
