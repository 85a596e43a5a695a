/*
 * Shows the wind magnitude on two labels, refreshed every frame from the PaperManager found at
 * Start; for example, -1.234 displays as 1.23.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class WindUi : MonoBehaviour
{
    public Text windSpeed;
    public Text windSpeed1;
    PaperManager PaperManager;
    void Start()
    {
        PaperManager = FindObjectOfType<PaperManager>();
    }
    public void ToggleText(bool show)
    {
        if (show)
            windSpeed.CrossFadeAlpha(1, 0.1f, false);
        else
            windSpeed.CrossFadeAlpha(0, 0.01f, false);
    }

    void Update()
    {
        windSpeed.text = Math.Round(Mathf.Abs(PaperManager.windSpeed), 2).ToString("0.00");
        windSpeed1.text = Math.Round(Mathf.Abs(PaperManager.windSpeed), 2).ToString("0.00");
    }
}
