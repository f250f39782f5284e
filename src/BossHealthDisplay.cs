/*
 * Draws a boss health bar that is 1000 units wide at full health, scaled from a TrueHealthValue
 * set by other code, and eases the bar towards its target width.
 */
using UnityEngine;

public class BossHealthDisplay : MonoBehaviour
{
    public RectTransform BossHealthBar;
    public float TrueHealthValue;
    public float HealthValueDivider;
    public float HealthValueForDisplay;


    // Use this for initialization
    void Start()
    {


    }

    public void GetInitialHealthValue(float InitialHealthValue)
    {
        // Must be called with a nonzero starting health before values display; e.g. 500 gives a
        // divider of 2, so 250 health draws a bar 500 wide.
        HealthValueDivider = (1000 / InitialHealthValue);
    }

    public void Reset()
    {
        TrueHealthValue = 0;
        HealthValueDivider = 0;
        HealthValueForDisplay = 0;
    }
    // Update is called once per frame
    void Update()
    {
        HealthValueForDisplay = TrueHealthValue*HealthValueDivider;
        BossHealthBar.sizeDelta = new Vector2(Mathf.Lerp(BossHealthBar.sizeDelta.x, HealthValueForDisplay, 8f * Time.deltaTime), 10);
        BossHealthBar.anchoredPosition = new Vector2(BossHealthBar.sizeDelta.x/2 - 450, -304);


    }
}
